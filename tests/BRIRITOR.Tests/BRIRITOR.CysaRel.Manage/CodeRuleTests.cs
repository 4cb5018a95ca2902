/*
 * Tests the local code rule screen by driving it through reflection. The Field and Click helpers
 * reach the private controls and click handlers. Each test adds a rule for module "0101", saves
 * it, and reads it back through LocalCodeManage. A timer answers the screen's modal confirmation
 * boxes while the UI runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.LocalCode;
using BRIRITOR.CysaRel.Manage.SystemSetting.LocalCode;
using BRIRITOR.UStyle;
using Xunit;

namespace BRIRITOR.Tests.P003
{
    /// <summary>
    /// Tests in the same xUnit collection do not run in parallel. These tests change static state
    /// such as UserPersonalize.ModuleCollection and UStyleConfig.AfterOpenExceptionForm.
    /// </summary>
    [Collection("P003")]
    public class CodeRuleTests
    {
        const string StdRuleTable = "CREATE TABLE Sys_C_Code_Rule (Rule_UUID TEXT PRIMARY KEY, Module_Id TEXT, Rule_Type INT, Code_Prefix TEXT, Start_Number INT, Number_Length INT, Is_System INT, Is_Visible INT, Update_Sign TEXT)";
        const string UserRuleTable = "CREATE TABLE Sys_L_Code_Rule (Record_Id TEXT PRIMARY KEY, Rule_UUID TEXT, Module_Id TEXT, Rule_Type INT, Code_Prefix TEXT, Start_Number INT, Number_Length INT, Is_System INT, Is_Visible INT, User_Id TEXT, Update_Sign TEXT)";
        const string MaxNumberTable = "CREATE TABLE Sys_L_Max_Number (Number_Id TEXT PRIMARY KEY, Rule_UUID TEXT, Number_Date DATETIME, Max_Number INT, Biz_Code TEXT, Number_Prefix TEXT)";

        static object Field(object owner, string name)
        {
            // GetField returns null for an unknown name, so a misspelled field name surfaces as a
            // NullReferenceException.
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        static void Click(object owner, string handler)
        {
            // Calls a private event handler as a click would, with a null sender and empty event
            // arguments.
            owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { null, EventArgs.Empty });
        }

        [Fact]
        public void LocalCodeRule_AddedOnTheRuleScreen_GivesItsNextCode()
        {
            using (ManageDatabase db = new ManageDatabase())
            {
                ManageDatabase.Execute(db.BizFile, StdRuleTable, UserRuleTable, MaxNumberTable);
                // The module tree on the screen offers this single enabled local-business module,
                // "0101".
                UserPersonalize.ModuleCollection = new List<MModuleDefine>
                {
                    new MModuleDefine { ModuleId = "0101", ModuleName = "Backup", ModuleState = ModuleStates.Enable, ModuleSort = ModuleSorts.LocalBusiness }
                };
                // The screen confirms a save with a message box; it is closed as a user would.
                Timer closer = ManageDatabase.AnswerModalBoxes(DialogResult.OK);
                List<Exception> shown = new List<Exception>();
                // Exceptions that the UI would show in its exception box are collected here, so
                // they appear in the assertion message.
                UStyleConfig.AfterOpenExceptionForm = ex => shown.Add(ex);
                using (Form host = new Form())
                {
                    UecCodeManage screen = new UecCodeManage(null);
                    host.Controls.Add(screen);
                    host.Show();

                    // The Add handler must run first so that the edit fields belong to a new rule
                    // when they are set.
                    Click(screen, "t_btn_Add_Click");
                    ((UComboBox)Field(screen, "t_cmb_RuleType")).SelectedIndex = 1;
                    ((UComboBoxTree)Field(screen, "t_cmt_RuleModule")).SelectedValue = "0101";
                    ((UTextBox)Field(screen, "t_txt_CodePrefix")).Text = "BK";
                    Click(screen, "t_btn_Save_Click");
                }
                // The timer and the exception hook are cleared before asserting, so they are not
                // left active for the next test when an assertion throws.
                closer.Dispose();
                UStyleConfig.AfterOpenExceptionForm = null;
                Assert.True(shown.Count == 0, string.Join("\n", shown.Select(x => x.ToString())));

                MUserCodeRule rule = LocalCodeManage.GetCodeRule("0101");
                Assert.Equal("BK", rule.CodePrefix);
                Assert.Equal(CodeRuleTypes.Standard, rule.CodeRuleType);
                // No code has been issued yet, so the rule's maximum number is still 0.
                MMaxCodeNum next = LocalCodeManage.GetMaxCodeNum(rule, null);
                Assert.Equal(0, next.MaxNumber);
            }
        }

        [Fact]
        public void LocalCodeRule_OfMoreDigits_TakesAStartNumberUpToItsLength()
        {
            using (ManageDatabase db = new ManageDatabase())
            {
                ManageDatabase.Execute(db.BizFile, StdRuleTable, UserRuleTable, MaxNumberTable);
                UserPersonalize.ModuleCollection = new List<MModuleDefine>
                {
                    new MModuleDefine { ModuleId = "0101", ModuleName = "Backup", ModuleState = ModuleStates.Enable, ModuleSort = ModuleSorts.LocalBusiness }
                };
                Timer closer = ManageDatabase.AnswerModalBoxes(DialogResult.OK);
                using (Form host = new Form())
                {
                    UecCodeManage screen = new UecCodeManage(null);
                    host.Controls.Add(screen);
                    host.Show();

                    Click(screen, "t_btn_Add_Click");
                    ((UComboBox)Field(screen, "t_cmb_RuleType")).SelectedIndex = 1;
                    ((UComboBoxTree)Field(screen, "t_cmt_RuleModule")).SelectedValue = "0101";
                    ((NumericUpDown)Field(screen, "t_num_NumberLength")).Value = 4;
                    NumericUpDown start = (NumericUpDown)Field(screen, "t_num_StartNumber");
                    // Four digits allow numbers up to 10^4 - 1 = 9999.
                    Assert.Equal(9999, start.Maximum);
                    // 1000 fits within four digits, and the saved rule must keep both the length
                    // and the start number.
                    start.Value = 1000;
                    Click(screen, "t_btn_Save_Click");
                }
                closer.Dispose();

                MUserCodeRule rule = LocalCodeManage.GetCodeRule("0101");
                Assert.Equal(4, rule.NumberLength);
                Assert.Equal(1000, rule.StartNumber);
            }
        }
    }
}
