/*
 * Tests LocalCodeManage's code rules and running numbers on a business database holding a standard
 * rule table, a per-user rule table and a max-number table. The first test seeds one standard
 * rule, asks for the rule of "0101" and checks that one user rule row now exists. It then draws a
 * number three times, bumping and saving it each time. The second test leaves the standard table
 * empty and expects a CysaRelException.
 */
using System.Collections.Generic;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.LocalCode;
using Xunit;

namespace BRIRITOR.Tests.P012
{
    public class LocalCodeTests
    {
        const string StdRuleTable = "CREATE TABLE Sys_C_Code_Rule (Rule_UUID TEXT PRIMARY KEY, Module_Id TEXT, Rule_Type INT, Code_Prefix TEXT, Start_Number INT, Number_Length INT, Is_System INT, Is_Visible INT, Update_Sign TEXT)";
        const string UserRuleTable = "CREATE TABLE Sys_L_Code_Rule (Record_Id TEXT PRIMARY KEY, Rule_UUID TEXT, Module_Id TEXT, Rule_Type INT, Code_Prefix TEXT, Start_Number INT, Number_Length INT, Is_System INT, Is_Visible INT, User_Id TEXT, Update_Sign TEXT)";
        const string MaxNumberTable = "CREATE TABLE Sys_L_Max_Number (Number_Id TEXT PRIMARY KEY, Rule_UUID TEXT, Number_Date DATETIME, Max_Number INT, Biz_Code TEXT, Number_Prefix TEXT)";

        [Fact]
        public void CodeRule_IsSeededFromTheStandardRule_AndNumbersFollowOneAnother()
        {
            using (BizDatabase db = new BizDatabase(StdRuleTable, UserRuleTable, MaxNumberTable,
                "INSERT INTO Sys_C_Code_Rule VALUES ('01','01',1,'BK',1,4,1,1,'')"))
            {
                // ModuleCollection is static, so each test sets its own list rather than inherit
                // one left by another test.
                UserPersonalize.ModuleCollection = new List<MModuleDefine> { new MModuleDefine { ModuleId = "01", ModuleName = "Backup" } };

                MUserCodeRule rule = LocalCodeManage.GetCodeRule("0101");
                Assert.Equal("01", rule.RuleId);
                Assert.Equal(CodeRuleTypes.Standard, rule.CodeRuleType);
                Assert.Equal("BK", rule.CodePrefix);
                // One row in Sys_L_Code_Rule shows that the standard rule was copied into the user
                // rule table on this first request.
                Assert.Equal(1L, BizDatabase.Scalar(db.BizFile, "select count(*) from Sys_L_Code_Rule"));

                // Each pass reads the stored number, adds 1 and saves it. Pass 0 reads 0 and saves
                // 1, pass 1 reads 1 and saves 2, pass 2 reads 2 and saves 3. The count of 1 after
                // the loop shows every save updates the same row.
                for (int expected = 0; expected < 3; expected++)
                {
                    MMaxCodeNum num = LocalCodeManage.GetMaxCodeNum(rule, null);
                    Assert.Equal(expected, num.MaxNumber);
                    num.MaxNumber += 1;
                    DataAccess.BizEntityHelper.UpdateModel(num);
                }
                Assert.Equal(1L, BizDatabase.Scalar(db.BizFile, "select count(*) from Sys_L_Max_Number"));
            }
        }

        [Fact]
        public void CodeRule_WithoutAnyStandardRule_IsRefused()
        {
            using (BizDatabase db = new BizDatabase(StdRuleTable, UserRuleTable, MaxNumberTable))
            {
                UserPersonalize.ModuleCollection = new List<MModuleDefine>();
                // With no standard rule row and an empty module list, GetCodeRule throws instead
                // of returning a rule.
                Assert.Throws<CysaRelException>(() => LocalCodeManage.GetCodeRule("0101"));
            }
        }
    }
}
