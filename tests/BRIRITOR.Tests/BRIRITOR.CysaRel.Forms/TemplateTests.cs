/*
 * Tests the bill-template round trip. A report template body is stored as template "t1", the
 * current bill is saved as a user template through FrmSaveTemplate, and the saved template is then
 * read back into a new bill. The save dialog calls the menu's non-public CreateTemplateFormModel
 * through a delegate, just as the template menu would wire it. The saved template's UUID, taken
 * from the dialog's Tag, links the save step to GetTemplateSource. BillsReadBase then turns that
 * data set into a TBill.
 */
using System;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.CysaRel.Forms.BizBills;
using BRIRITOR.CysaRel.Forms.BizBills.BizFunction;
using BRIRITOR.CysaRel.Forms.BizTemplate;
using BRIRITOR.CysaRel.VerManage;
using Mono.Data.Sqlite;
using Xunit;

namespace BRIRITOR.Tests.P011
{
    public class TemplateTests
    {
        const string UserTemplateTable = "CREATE TABLE Sys_L_Bill_Template (UUID TEXT PRIMARY KEY, Template_Name TEXT, Module_Id TEXT, Template_Body BLOB, Remark TEXT, Create_Date DATETIME, User_Sign TEXT)";
        /// <summary>
        /// The version row ties the template name "BillTemplate", which MBillsConfig asks for, to
        /// TemplateId "t1". The body table holds that template's bytes.
        /// </summary>
        const string VersionTable = "CREATE TABLE CysaRelTemplateVersion (TemplateId TEXT, TemplateName TEXT, TemplateVersion TEXT, RelyLeastVersion TEXT, EffectOfTime DATETIME, FailureTime DATETIME, CreateTime DATETIME, BatchId TEXT, IsEnable TEXT, Remark TEXT, TemplateTitle TEXT)";
        const string BodyTable = "CREATE TABLE CysaRelTemplateBody (TemplateId TEXT, Body BLOB)";
        /// <summary>
        /// The effect and failure times lie far apart, so the template is in force whenever the
        /// test runs.
        /// </summary>
        const string Version = "INSERT INTO CysaRelTemplateVersion VALUES ('t1','BillTemplate','1','1.0','2000-01-01','2999-01-01','2000-01-01','b','1','','Bill')";
        // The bill's report template: the model's properties under its class name.
        const string ReportTemplate = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Report>
  <Bill Sign=""Table"" TableName=""TBill"">
    <BillId IsPrimary=""true"">BillId</BillId>
    <BillCode>BillCode</BillCode>
    <BillState>BillState</BillState>
    <Customer>Customer</Customer>
  </Bill>
</Report>";

        [Fact]
        public void BillTemplate_IsSaved_AndAppliedToANewBill()
        {
            // The bill table comes from BillSaveTests, so both tests use the same TBill schema.
            using (BizDatabase db = new BizDatabase(BillSaveTests.BillTable, UserTemplateTable, VersionTable, BodyTable, Version))
            using (Form owner = new Form())
            {
                // The body is binary, so it is written through a direct SQLite connection to the
                // business file with a bound byte-array parameter.
                using (SqliteConnection conn = new SqliteConnection("Data Source=" + db.BizFile + ";Version=3;"))
                using (SqliteCommand cmd = new SqliteCommand("INSERT INTO CysaRelTemplateBody VALUES ('t1', @body)", conn))
                {
                    conn.Open();
                    cmd.Parameters.AddWithValue("@body", Encoding.UTF8.GetBytes(ReportTemplate));
                    cmd.ExecuteNonQuery();
                }
                FormConfig.InitReportEngine();
                // The template manager reads template bodies through the business entity helper,
                // that is, from the same database that was just written.
                FormConfig.BizTemplateManager = new BTemplateManage { BodyHelper = DataAccess.BizEntityHelper };

                MBillsConfig config = new MBillsConfig();
                config.ModuleId = "0101";
                config.BillsTemplateName = "BillTemplate";
                // The primary, code and state attribute names tell the reader which TBill
                // properties to replace in a new bill. Compare the three assertions at the end.
                config.PrimaryAttributeName = "BillId";
                config.LocalCodeAttributeName = "BillCode";
                config.StateAttributeName = "BillState";
                TBill source = new TBill { BillId = "b1", BillCode = "BK01", BillState = "2", Customer = "ACME" };
                BillForm billForm = new BillForm { CurrentConfig = config, CurrentModel = source };
                // The menu's Owner is the bill form, which gives the callback the config and model
                // to build the template from.
                BCreateTemplateMenu menu = new BCreateTemplateMenu { Owner = billForm };

                // Save: the dialog the template menu opens, with the current bill as its body.
                FrmSaveTemplate save = new FrmSaveTemplate();
                save.ModuleId = config.ModuleId;
                save.ParentForm = owner;
                // CreateTemplateFormModel is non-public, so it is bound to this menu instance by
                // reflection and becomes the dialog's CreateTemplate callback.
                save.CreateTemplate = (CreateTemplateEventHandle)Delegate.CreateDelegate(typeof(CreateTemplateEventHandle), menu,
                    typeof(BCreateTemplateMenu).GetMethod("CreateTemplateFormModel", BindingFlags.Instance | BindingFlags.NonPublic));
                // Show, not ShowDialog, keeps the test running so it can fill in the dialog and
                // press its button.
                save.Show();
                // Find searches child controls recursively (true), so the text box is found even
                // inside nested containers.
                save.Controls.Find("t_txt_TemplateName", true)[0].Text = "Usual customer";
                ExceptionBoxes.Run(() => ((Button)save.Controls.Find("t_btn_OK", true)[0]).PerformClick());
                Assert.Equal(DialogResult.OK, save.DialogResult);
                MBizTemplateConfig saved = (MBizTemplateConfig)save.Tag;
                // Exactly one row must exist with the entered name under module "0101".
                Assert.Equal(1L, db.Scalar("select count(*) from Sys_L_Bill_Template where Template_Name='Usual customer' and Module_Id='0101'"));

                // Apply: the template's data becomes a new bill of this customer.
                DataSet data = menu.GetTemplateSource(saved.UUID);
                BillsReadBase<TBill> reader = new BillsReadBase<TBill> { CurrentConfig = config };
                // The data set comes back as a new bill built from the template data.
                TBill created = (TBill)reader.ReadBizBillsFormDataSet(data);
                Assert.Equal("ACME", created.Customer);
                // The source bill's id "b1" must not carry over. The reader gives the new bill a
                // different primary value and resets its state to FormConfig.NewStateId.
                Assert.NotEqual("b1", created.BillId);
                Assert.Equal(FormConfig.NewStateId, created.BillState);
            }
        }
    }
}
