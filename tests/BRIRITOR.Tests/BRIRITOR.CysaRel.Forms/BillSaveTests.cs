/*
 * Tests of the bill save manager and of a group bill's tab switching, run against a BizDatabase
 * built from the given create and insert statements. TBill is the saved model. BillForm gives the
 * manager a form that always reports changes, and GroupPanel counts its submits or throws while
 * Fail is set. CreateSaveManager wires one config into both the form and the manager; each save
 * test then sets CurrentModel, calls Save, and reads the results back through BillsReadBase or
 * direct counts.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.CysaRel.Forms.BizBills;
using BRIRITOR.CysaRel.Forms.BizBills.Group;
using BRIRITOR.UStyle;
using Xunit;

namespace BRIRITOR.Tests.P011
{
    [DBTable("T_Bill")]
    public class TBill : MObjectAbstract
    {
        public TBill() { }
        public TBill(bool isSetAdd) : base(isSetAdd) { }

        [DBField("Bill_Id", DBFieldUsages.PrimaryKey)]
        public string BillId { get; set; }

        [DBField("Bill_Code")]
        public string BillCode { get; set; }

        [DBField("Bill_State")]
        public string BillState { get; set; }

        [DBField("Customer")]
        public string Customer { get; set; }
    }

    /// <summary>The bill form as the save manager sees it (BizCertBase joins it the same way).</summary>
    internal sealed class BillForm : IBillsForm
    {
        public IModelOperate CurrentModel { get; set; }
        public MBillsConfig CurrentConfig { get; set; }
        public bool IsTempSave { get; set; }
        public bool IsUpdateData { get; set; }
        public List<Control> BindControls { get; set; }
        public ToolStrip BindToolStrip { get; set; }
        public DataStates DataState { get; set; }
        public void Activate() { }
        /// <summary>
        /// Always true, so the form always reports unsaved changes.
        /// </summary>
        public bool JudgeIsChanged() { return true; }
        public void LoadOuterData(object mySource) { }
    }

    /// <summary>A group bill's panel whose submit fails while Fail is set.</summary>
    internal sealed class GroupPanel : IGroupBills
    {
        /// <summary>
        /// Checked on each SubmitData; while it is true the call throws and Submits stays
        /// unchanged.
        /// </summary>
        public bool Fail;
        public int Submits;
        public string ModuleId { get; set; }
        public Control BindPanel { get { return null; } }
        public MBillsConfig CurrentConfig { get; set; }
        public IModelOperate CurrentModel { get; set; }
        public void RefreshData() { }
        public void SubmitData()
        {
            if (Fail) throw new InvalidOperationException("submit failed");
            Submits++;
        }
    }

    public class BillSaveTests
    {
        internal const string StdRuleTable = "CREATE TABLE Sys_C_Code_Rule (Rule_UUID TEXT PRIMARY KEY, Module_Id TEXT, Rule_Type INT, Code_Prefix TEXT, Start_Number INT, Number_Length INT, Is_System INT, Is_Visible INT, Update_Sign TEXT)";
        internal const string UserRuleTable = "CREATE TABLE Sys_L_Code_Rule (Record_Id TEXT PRIMARY KEY, Rule_UUID TEXT, Module_Id TEXT, Rule_Type INT, Code_Prefix TEXT, Start_Number INT, Number_Length INT, Is_System INT, Is_Visible INT, User_Id TEXT, Update_Sign TEXT)";
        internal const string MaxNumberTable = "CREATE TABLE Sys_L_Max_Number (Number_Id TEXT PRIMARY KEY, Rule_UUID TEXT, Number_Date DATETIME, Max_Number INT, Biz_Code TEXT, Number_Prefix TEXT)";
        /// <summary>
        /// The rule gives prefix 'BK', starting number 1 and four digits; with the yyMMdd date this
        /// yields codes of the form BK + date + 0001, as the first test expects.
        /// </summary>
        internal const string StdRule = "INSERT INTO Sys_C_Code_Rule VALUES ('01','01',1,'BK',1,4,1,1,'')";
        internal const string BillTable = "CREATE TABLE T_Bill (Bill_Id TEXT PRIMARY KEY, Bill_Code TEXT, Bill_State TEXT, Customer TEXT)";

        internal static BillsSaveBase CreateSaveManager(List<Control> controls)
        {
            // LocalCodeAttributeName and StateAttributeName name the TBill properties the manager
            // fills: BillCode with the new number and BillState with the new state id.
            MBillsConfig config = new MBillsConfig();
            config.ModuleId = "0101";
            config.LocalCodeTitle = "Bill No";
            config.LocalCodeAttributeName = "BillCode";
            config.StateAttributeName = "BillState";
            BillsSaveBase manager = new BillsSaveBase();
            manager.CurrentForm = new BillForm { CurrentConfig = config, BindControls = controls };
            manager.CurrentConfig = config;
            manager.BindControls = controls;
            // SubmitControlData does nothing here; the tests set model properties directly.
            manager.SubmitControlData = () => { };
            return manager;
        }

        private static string SaveNewBill(BillsSaveBase manager, string customer)
        {
            // True marks the bill as new so Save inserts it; the "N" format gives a 32-digit hex
            // id with no hyphens.
            TBill bill = new TBill(true);
            bill.BillId = Guid.NewGuid().ToString("N");
            bill.Customer = customer;
            manager.CurrentModel = bill;
            // BillsOperations.None is the result these tests expect from a successful save,
            // against Error for a refused one.
            Assert.Equal(BillsOperations.None, manager.Save(false));
            return bill.BillId;
        }

        [Fact]
        public void NewBill_IsSavedWithTheNextNumber_AndReadBack()
        {
            using (BizDatabase db = new BizDatabase(StdRuleTable, UserRuleTable, MaxNumberTable, StdRule, BillTable))
            {
                BillsSaveBase manager = CreateSaveManager(new List<Control>());
                string first = SaveNewBill(manager, "A");
                // A second, fresh manager still gets 0002, so the running number comes from the
                // database rather than from a manager's state.
                string second = SaveNewBill(CreateSaveManager(new List<Control>()), "B");

                BillsReadBase<TBill> reader = new BillsReadBase<TBill>();
                TBill one = (TBill)reader.ReadBizBills(first);
                TBill two = (TBill)reader.ReadBizBills(second);
                // Built from today's date, the same yyMMdd that the rule puts between the prefix
                // and the number.
                string prefix = "BK" + DateTime.Now.ToString("yyMMdd");
                Assert.Equal("A", one.Customer);
                Assert.Equal(prefix + "0001", one.BillCode);
                Assert.Equal(prefix + "0002", two.BillCode);
                // The state attribute is filled with FormConfig.NewStateId on a new bill.
                Assert.Equal(FormConfig.NewStateId, two.BillState);
            }
        }

        [Fact]
        public void Bill_MissingARequiredField_IsRefused_AndNotSaved()
        {
            using (BizDatabase db = new BizDatabase(StdRuleTable, UserRuleTable, MaxNumberTable, StdRule, BillTable))
            using (Form form = new Form())
            {
                UGroupBox group = new UGroupBox();
                UTextBox customer = new UTextBox();
                // MustInput on the empty box inside the bound group makes the manager refuse the
                // save.
                customer.MustInput = true;
                group.Controls.Add(customer);
                form.Controls.Add(group);
                form.Show();

                BillsSaveBase manager = CreateSaveManager(new List<Control> { group });
                TBill bill = new TBill(true);
                bill.BillId = "b1";
                manager.CurrentModel = bill;
                // Refused before anything is written: there is no bill row and no Sys_L_Max_Number
                // row, so no number is used up.
                Assert.Equal(BillsOperations.Error, manager.Save(false));
                Assert.Equal(0L, db.Scalar("select count(*) from T_Bill"));
                Assert.Equal(0L, db.Scalar("select count(*) from Sys_L_Max_Number"));

                customer.Text = "A";
                // Same manager and same model; once the box has text the save succeeds.
                Assert.Equal(BillsOperations.None, manager.Save(false));
                Assert.Equal(1L, db.Scalar("select count(*) from T_Bill"));
            }
        }

        /// <summary>
        /// A group bill's tabs: when the page being left cannot submit its edits, the error is shown and the
        /// user stays on that page, so the next switch submits it rather than the page switched to.
        /// </summary>
        [Fact]
        public void GroupTabs_AFailedSubmit_KeepsThePageItsEditsAreOn()
        {
            using (Form form = new Form())
            {
                UTabControl tabs = new UTabControl();
                GroupPanel first = new GroupPanel { ModuleId = "A", Fail = true };
                GroupPanel second = new GroupPanel { ModuleId = "B" };
                // Each page's Tag is an MLoadConfig pointing at its panel, which links the page to
                // the GroupPanel whose SubmitData runs.
                TabPage pageA = new TabPage { Tag = new MLoadConfig { BillModuleId = "A", BindPanel = first } };
                TabPage pageB = new TabPage { Tag = new MLoadConfig { BillModuleId = "B", BindPanel = second } };
                tabs.TabPages.Add(pageA);
                tabs.TabPages.Add(pageB);
                form.Controls.Add(tabs);
                form.Show();
                BBizPanelManage manager = new BBizPanelManage();
                manager.BindContainer = tabs;
                // Sets the private m_PreviousPage by reflection so the manager treats pageA as the
                // page being left.
                typeof(BBizPanelManage).GetField("m_PreviousPage", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(manager, pageA);

                // Watch returns the exception box's text, so a non-null result shows the failure
                // was reported; the tab stays on pageA.
                Assert.NotNull(ExceptionBoxes.Watch(() => tabs.SelectedTab = pageB));
                Assert.Same(pageA, tabs.SelectedTab);

                first.Fail = false;
                tabs.SelectedTab = pageB;
                Assert.Same(pageB, tabs.SelectedTab);
                // The successful switch submitted pageA, the page left, once, and never submitted
                // pageB.
                Assert.Equal(1, first.Submits);
                Assert.Equal(0, second.Submits);
            }
        }
    }
}
