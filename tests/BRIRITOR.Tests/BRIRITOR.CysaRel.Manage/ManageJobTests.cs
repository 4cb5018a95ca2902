/*
 * Tests of the manage layer (users, passwords, remote login, the start flow, notices, links,
 * themes, the local certificate check and the exception log), each run inside its own
 * ManageDatabase that is disposed at the end. All the classes share the xUnit collection "P003",
 * so xUnit runs them one after another rather than in parallel. This matters because they set
 * static state such as the logged-in user, UserPersonalize and the UStyleConfig hook. Saves go
 * through the business classes or the DataAccess helpers, and checks read back through the same
 * classes or through raw SQL via ManageDatabase.Scalar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.FlowManage;
using BRIRITOR.CysaRel.Manage;
using BRIRITOR.CysaRel.Manage.SoftwareAuth;
using BRIRITOR.CysaRel.Manage.SystemSetting.Links;
using BRIRITOR.CysaRel.Manage.SystemSetting.Notice;
using BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom;
using BRIRITOR.CysaRel.Manage.UserLogin;
using BRIRITOR.CysaRel.UserLogin;
using BRIRITOR.UStyle;
using Xunit;

namespace BRIRITOR.Tests.P003
{
    [Collection("P003")]
    public class UserManageTests
    {
        /// <summary>
        /// Builds a new (added) normal user with full data authority and one role link whose id
        /// joins the user and role ids; for example, "u1" and "R1" give "u1R1".
        /// </summary>
        static MUserDefine NewUser(string userId, string account, string password, string departmentId, string roleId)
        {
            MUserDefine user = new MUserDefine(true);
            user.UserId = userId;
            user.UserAccount = account;
            user.UserName = account;
            user.UserPassword = password;
            user.DepartmentId = departmentId;
            user.State = UserStates.Normal;
            user.DataAuthority = DataAuthoritys.All;
            user.AccountType = AccountTypes.Normal;
            user.RoleList = new List<MUserRole> { new MUserRole(true) { UserRoleId = userId + roleId, UserId = userId, RoleId = roleId } };
            return user;
        }

        [Fact]
        public void User_AddedWithRoleAndDepartment_IsReadBack()
        {
            using (ManageDatabase db = new ManageDatabase())
            {
                BUserManage users = new BUserManage();
                // The role and the department are saved before the user, so the read-back can
                // resolve the role name and the department.
                users.UpdateRole(new MRoleDefine(true) { RoleId = "R1", RoleName = "Operator", Remark = "" });
                new BDepartmentManage().UpdateDepartments(new List<MDepartment>
                {
                    new MDepartment(true) { DepartmentId = "D1", DepartmentName = "Sales", State = DepartmentStates.Normal }
                });

                users.UpdateUser(NewUser("u1", "alice", "pw1", "D1", "R1"));

                MUserDefine back = users.GetUsersWithSub().Single();
                Assert.Equal("alice", back.UserAccount);
                Assert.Equal("D1", back.DepartmentId);
                // RoleNameList carries the role's name from the role table, not the role id.
                Assert.Equal("Operator", back.RoleNameList);
                Assert.Equal("pw1", back.UserPassword);
                // The password reads back as "pw1" but is stored differently in T_SD_USERS, so the
                // read turns the stored form back into the password.
                Assert.NotEqual("pw1", ManageDatabase.Scalar(db.BizFile, "select UserPassword from T_SD_USERS"));
                Assert.Equal("Sales", users.GetDepartment().Single().DepartmentName);
            }
        }

        [Fact]
        public void PasswordChange_TakesWithTheOldPassword_AndIsRefusedWithAWrongOne()
        {
            using (ManageDatabase db = new ManageDatabase())
            {
                BUserManage users = new BUserManage();
                users.UpdateUser(NewUser("u2", "bob", "old", null, "R1"));
                // The user is read back from the database and set as logged in, because the
                // password change takes no user id and acts on the current user.
                MUserDefine user = new BLoginManageProbe().ReadUser("u2");
                ManageDatabase.SetLoggedInUser(user, new MLoginCache(true) { LoginId = "u2~0", UserId = "u2", AccountName = "bob" });

                // The refusal comes first, so the accepted change that follows shows a wrong
                // attempt left the old password in place.
                Assert.False(users.ModifyLocalUserPassword("wrong", "new"));
                Assert.True(users.ModifyLocalUserPassword("old", "new"));

                string stored = (string)ManageDatabase.Scalar(db.BizFile, "select UserPassword from T_SD_USERS where UserId='u2'");
                // The stored value equals UserPasswordEncrypt of the new password, the same form
                // the login side computes.
                Assert.Equal(new BLoginManage().UserPasswordEncrypt("new"), stored);
            }
        }
    }

    /// <summary>Reads a user by id with the framework's own helper.</summary>
    internal sealed class BLoginManageProbe
    {
        public MUserDefine ReadUser(string userId)
        {
            // GetModel looks the user up by the id passed as the key.
            return DataAccess.BizEntityHelper.GetModel<MUserDefine>(userId);
        }
    }

    [Collection("P003")]
    public class LoginTests
    {
        [Fact]
        public void RemoteAccountLogin_IsRefusedByTheAccountServer()
        {
            using (new ManageDatabase())
            {
                BActivateManage activate = new BActivateManage();
                activate.FlowParams = new MFlowDefine { LicenseType = ClientLicenseTypes.RemoteAccount, AccountType = LoginAccountTypes.Remote };
                activate.ReadMainTheadControl = () => null;

                Assert.False(activate.BeginRemoteAccountActivate(null));
            }
        }
    }

    [Collection("P003")]
    public class StartFlowTests
    {
        /// <summary>A software that takes its connection from the start flow (database configuration).</summary>
        sealed class DatabaseConfigFlow : StartFlowAbstract
        {
            /// <summary>
            /// Database configuration is the settings source, with the run directory reset from the
            /// location of the assembly that holds StartFlowAbstract.
            /// </summary>
            protected override MSoftwareDefine DeclareSoftware()
            {
                MSoftwareDefine software = new MSoftwareDefine { ConfigFrom = ConfigTypes.DatabaseConfig, MainExeName = "BRIRITOR.CysaRel.Manage.dll" };
                software.ResetRunDirectory(typeof(StartFlowAbstract).Assembly.Location);
                return software;
            }

            protected override Form CreateMainForm()
            {
                // There is no main form; the start is expected to fail before one is needed.
                return null;
            }

            protected override MFlowDefine ReadFlowDefine()
            {
                return new MFlowDefine { DisplayWelComeForm = false, AccountType = LoginAccountTypes.Local };
            }
        }

        [Fact]
        public void Start_WithAnEmptyShareName_ReportsTheMissingConnection()
        {
            using (new ManageDatabase())
            {
                // An empty share name leaves no connection to read, so Start throws
                // CysaRelException.
                Assert.Throws<CysaRelException>(() => new DatabaseConfigFlow().Start(""));
            }
        }
    }

    [Collection("P003")]
    public class SettingsTests
    {
        [Fact]
        public void Notice_IsSavedAndListed_AndReadOnce()
        {
            using (new ManageDatabase())
            {
                BNoticeManage notices = new BNoticeManage();
                // An added notice, valid from now until a day later; state, type and grade are
                // plain numbers here.
                MNotice notice = new MNotice(true)
                {
                    NoticeId = "N1", Title = "Backup due", NoticeContent = "text", CreateDate = DateTime.Now,
                    ExpirationDate = DateTime.Now.AddDays(1), State = 1, NoticeType = 2, NoticeGrade = 2
                };
                notices.UpdateSystemNotice(notice);

                Assert.True(notices.IsExistNotice("N1"));
                Assert.Equal("Backup due", notices.GetNoticeList().Single().Title);

                notices.SetNoticeRead(notices.GetNoticeList().Single());
                // After SetNoticeRead, the notice no longer appears in the list taken with the
                // arguments (0, 1, false).
                Assert.Empty(notices.GetNoticeList(0, 1, false));
            }
        }

        [Fact]
        public void Link_IsSavedAndListedUnderItsSort()
        {
            using (new ManageDatabase())
            {
                MLinksSort sort = new MLinksSort { SortId = "S1", SortName = "Help", Describle = "" };
                MLinks link = new MLinks { LinksId = "L1", SortId = "S1", Title = "Manual", CmdText = "http://127.0.0.1/", SeqNo = 1 };
                // Both objects are marked as added, so the single UpdateModel on the sort inserts
                // the sort and, through Items, its link.
                sort.ModelInstance.SetAdd();
                link.ModelInstance.SetAdd();
                sort.Items = new List<MLinks> { link };
                DataAccess.LocalDefaultHelper.UpdateModel(sort);

                MLinksSort listed = new BLinksManage().GetLinksCollection().Single();
                Assert.Equal("Help", listed.SortName);
                Assert.Equal("Manual", listed.Items.Single().Title);
            }
        }

        [Fact]
        public void Theme_ChosenForTheUser_IsSavedToTheLoginCache()
        {
            using (ManageDatabase db = new ManageDatabase())
            {
                MUserDefine user = new MUserDefine(true) { UserId = "u4", UserAccount = "dave" };
                MLoginCache cache = new MLoginCache(true) { LoginId = "u4~0", UserId = "u4", AccountName = "dave" };
                // The cache row is saved first, so the style update has a row for this user to
                // write to.
                DataAccess.LocalConfigHelper.UpdateModel(cache);
                ManageDatabase.SetLoggedInUser(user, cache);

                UserPersonalize.UserConfig.SubjectName = "Blue";
                UserPersonalize.UserConfig.ControlSubjectName = "Default";
                // Writes the chosen subject name into the logged-in user's login cache row, which
                // is then read back from Subject_Name.
                StyleManage.UpdateUserStyle();

                Assert.Equal("Blue", ManageDatabase.Scalar(db.LocalConfigFile, "select Subject_Name from T_User_Login_Cache where User_Id='u4'"));
            }
        }
    }

    [Collection("P003")]
    public class LicenceAndLogTests
    {
        [Fact]
        public void LocalCertificateCheck_RefusesARunWithNoCertificate()
        {
            using (new ManageDatabase())
            {
                // With no activated server the check asks for a certificate; the dialog is closed
                // unanswered, as a user without one would.
                Timer closer = new Timer { Interval = 200 };
                closer.Tick += (s, e) =>
                {
                    // ToList copies the open forms first, so closing one does not change the
                    // collection being looped over.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form is FrmLocalActivae)
                        {
                            // Stopped first so the dialog is answered only once.
                            closer.Stop();
                            // Setting DialogResult on a modal form closes it and returns Cancel to
                            // the check.
                            form.DialogResult = DialogResult.Cancel;
                        }
                    }
                };
                closer.Start();
                bool result = new BLocalCertManage().LocalCertAuth();
                closer.Dispose();

                Assert.False(result);
            }
        }

        [Fact]
        public void ExceptionLog_WritesTheDailyFile()
        {
            using (new ManageDatabase())
            {
                // The log goes under Log/P003Test, with today's date in yyyyMMdd form in the file
                // name.
                string logFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "P003Test");
                string logFile = Path.Combine(logFolder, "P003Test_" + DateTime.Today.ToString("yyyyMMdd") + ".log");
                try
                {
                    // InitExceptionLog hooks UStyleConfig.AfterOpenExceptionForm, which the test
                    // then calls directly with an exception instead of opening a form.
                    new BExceptionLog().InitExceptionLog();
                    UStyleConfig.AfterOpenExceptionForm(new InvalidOperationException("disk full"));

                    Assert.True(File.Exists(logFile));
                    Assert.Contains("disk full", File.ReadAllText(logFile));
                }
                finally
                {
                    // The static hook is cleared and the folder removed even on failure, so later
                    // tests neither log through the hook nor find an old file.
                    UStyleConfig.AfterOpenExceptionForm = null;
                    if (Directory.Exists(logFolder)) Directory.Delete(logFolder, true);
                }
            }
        }
    }
}
