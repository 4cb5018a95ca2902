using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.Manage.SystemSetting.Copyright;
using BRIRITOR.CysaRel.Manage.SystemSetting.Logout;
using BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom;
using BRIRITOR.UStyle;
using Xunit;

namespace BRIRITOR.Tests.P003
{
    [Collection("P003")]
    public class UserRoleDialogTests
    {
        /// <summary>
        /// Opens the user's role dialog, checks the given roles as a user would (or leaves the
        /// dialog's own checks when none are given), presses OK and saves the user. Returns the
        /// roles the dialog showed checked on opening.
        /// </summary>
        static List<string> ChooseRoles(BUserManage users, MUserDefine user, params string[] roleIds)
        {
            List<string> checkedOnOpen = new List<string>();
            using (FrmUserRoleSetting dialog = new FrmUserRoleSetting())
            {
                dialog.CurrentUser = user;
                dialog.Show();
                UDataGridViewExtend grid = (UDataGridViewExtend)typeof(FrmUserRoleSetting)
                    .GetField("t_dge_Roles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                foreach (DataGridViewRow row in grid.Rows)
                {
                    MRoleDefine role = (MRoleDefine)row.DataBoundItem;
                    // Calling true.Equals on the cell value copes with null or non-bool values,
                    // which a cast would reject.
                    if (true.Equals(row.Cells["selno"].Value)) checkedOnOpen.Add(role.RoleId);
                    // Given "R2", for example, the R1 row is unchecked and the R2 row checked.
                    // With no ids, the dialog's own checks stay as they are.
                    if (roleIds.Length > 0) row.Cells["selno"].Value = roleIds.Contains(role.RoleId);
                }
                typeof(FrmUserRoleSetting).GetMethod("t_btn_OK_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(dialog, new object[] { null, EventArgs.Empty });
            }
            // The user is written to the database here, after the dialog has been disposed.
            users.UpdateUser(user);
            return checkedOnOpen;
        }

        [Fact]
        public void RoleDialog_ShowsTheUsersRolesChecked_AndAChangeReplacesThem()
        {
            using (new ManageDatabase())
            {
                BUserManage users = new BUserManage();
                users.UpdateRole(new MRoleDefine(true) { RoleId = "R1", RoleName = "Operator", Remark = "" });
                users.UpdateRole(new MRoleDefine(true) { RoleId = "R2", RoleName = "Auditor", Remark = "" });
                MUserDefine added = new MUserDefine(true) { UserId = "u1", UserAccount = "alice", UserName = "alice", UserPassword = "pw" };
                added.RoleList = new List<MUserRole> { new MUserRole(true) { UserRoleId = "u1R1", UserId = "u1", RoleId = "R1" } };
                // The user starts with role R1 only, which is the check the dialog should show on
                // first opening.
                users.UpdateUser(added);

                // A failure would open the exception box modally; it is recorded and closed.
                List<Exception> shown = new List<Exception>();
                UStyleConfig.AfterOpenExceptionForm = ex => shown.Add(ex);
                Timer closer = ManageDatabase.AnswerModalBoxes(DialogResult.OK);
                MUserDefine user = users.GetUsersWithSub().Single();
                // The first call changes nothing and only records what the dialog checked.
                List<string> checkedOnOpen = ChooseRoles(users, user);
                // Switching to R2 and then back to R1 tests that each save replaces the role list
                // instead of adding to it.
                ChooseRoles(users, user, "R2");
                ChooseRoles(users, user, "R1");
                closer.Dispose();
                UStyleConfig.AfterOpenExceptionForm = null;

                Assert.True(shown.Count == 0, string.Join("\n", shown.Select(x => x.ToString())));
                Assert.Equal(new[] { "R1" }, checkedOnOpen);
                // After the two changes, only R1's name "Operator" remains.
                Assert.Equal("Operator", users.GetUsersWithSub().Single().RoleNameList);
            }
        }
    }

    [Collection("P003")]
    public class RoleRightsDialogTests
    {
        static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Opens the role dialog, ticks the given modules (and unticks the rest) as a user would,
        /// presses OK and waits for the dialog's save thread to close it.
        /// </summary>
        static MRoleDefine SaveRole(MRoleDefine role, params string[] moduleIds)
        {
            using (FrmBaseRoleInfo dialog = new FrmBaseRoleInfo())
            {
                dialog.IsNewRole = role == null;
                dialog.CurrentRole = role;
                dialog.Show();
                if (role == null) ((UTextBox)Field(dialog, "t_txt_RoleName")).Text = "Operator";
                foreach (TreeNode node in ((UTreeView)Field(dialog, "t_tvw_Module")).Nodes)
                {
                    // Only nodes whose state differs are toggled, so every top-level module node
                    // ends up checked exactly when its name is among the ids.
                    if (node.Checked != moduleIds.Contains(node.Name)) node.Checked = !node.Checked;
                }
                typeof(FrmBaseRoleInfo).GetMethod("t_btn_OK_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(dialog, new object[] { null, EventArgs.Empty });
                // The dialog closes itself after a background save, so the test pumps messages for
                // up to ten seconds while it waits for DialogResult OK.
                DateTime until = DateTime.Now.AddSeconds(10);
                while (dialog.DialogResult != DialogResult.OK && DateTime.Now < until)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                // The dialog's current role is returned after saving, whether it is new or
                // existing.
                return dialog.CurrentRole;
            }
        }

        [Fact]
        public void RoleRights_ChangedInTheRoleDialog_ReplaceTheOldOnes()
        {
            using (new ManageDatabase())
            {
                UserPersonalize.ModuleCollection = new List<MModuleDefine>
                {
                    new MModuleDefine { ModuleId = "0101", ModuleName = "Backup", ModuleState = ModuleStates.Enable },
                    new MModuleDefine { ModuleId = "0102", ModuleName = "Recovery", ModuleState = ModuleStates.Enable }
                };
                BUserManage users = new BUserManage();

                // The first call creates role "Operator" with rights to 0101. The second reopens
                // it and gives it 0102 alone.
                SaveRole(null, "0101");
                SaveRole(users.GetRolesWithSub().Single(), "0102");

                MRoleDefine role = users.GetRolesWithSub().Single();
                Assert.Equal("Operator", role.RoleName);
                // Only 0102 remains, so the 0101 right was replaced rather than kept.
                Assert.Equal(new[] { "0102" }, role.Items.Select(item => item.ModuleId).ToArray());
            }
        }

        [Fact]
        public void RoleSave_RefusedByTheDatabase_IsShownAndTheDialogStaysOpen()
        {
            using (ManageDatabase db = new ManageDatabase())
            {
                // With the roles table dropped, saving a role must fail in the database.
                ManageDatabase.Execute(db.BizFile, "DROP TABLE T_SD_ROLES");
                List<Exception> shown = new List<Exception>();
                UStyleConfig.AfterOpenExceptionForm = ex => shown.Add(ex);
                Timer closer = ManageDatabase.AnswerModalBoxes(DialogResult.OK);
                using (FrmBaseRoleInfo dialog = new FrmBaseRoleInfo())
                {
                    dialog.IsNewRole = true;
                    dialog.Show();
                    ((UTextBox)Field(dialog, "t_txt_RoleName")).Text = "Operator";
                    typeof(FrmBaseRoleInfo).GetMethod("t_btn_OK_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(dialog, new object[] { null, EventArgs.Empty });
                    DateTime until = DateTime.Now.AddSeconds(10);
                    // The wait ends as soon as an exception has been collected, or after ten
                    // seconds.
                    while (shown.Count == 0 && DateTime.Now < until)
                    {
                        Application.DoEvents();
                        Thread.Sleep(10);
                    }
                    Assert.NotEmpty(shown);
                    // After the failure, the dialog has not been closed with OK.
                    Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
                }
                closer.Dispose();
                UStyleConfig.AfterOpenExceptionForm = null;
            }
        }
    }

    [Collection("P003")]
    public class DepartmentDialogTests
    {
        [Fact]
        public void Department_AddedSavedThenDeleted_IsGoneFromTheDatabase()
        {
            using (ManageDatabase db = new ManageDatabase())
            {
                // The department dialog also uses t_Staff, which is created here for it.
                ManageDatabase.Execute(db.BizFile, "CREATE TABLE t_Staff (Id TEXT PRIMARY KEY, DepartmentId TEXT)");
                // The saved and delete-confirm message boxes are answered Yes as a user would.
                Timer closer = ManageDatabase.AnswerModalBoxes(DialogResult.Yes);
                using (FrmDepartment dialog = new FrmDepartment(false))
                {
                    dialog.Show();
                    // Add, Save and Delete run in this order on one new department, with each
                    // confirmation box answered Yes.
                    foreach (string button in new[] { "t_btn_Add_Click", "t_btn_Save_Click", "t_btn_Delete_Click" })
                    {
                        typeof(FrmDepartment).GetMethod(button, BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(dialog, new object[] { null, EventArgs.Empty });
                    }
                }
                closer.Dispose();

                // Once it has been deleted, no department is returned at all.
                Assert.Empty(new BDepartmentManage().GetDepartments());
            }
        }
    }

    [Collection("P003")]
    public class CopyrightTests
    {
        [Fact]
        public void Copyright_IsReadFromTheDefaultDatabase()
        {
            using (new ManageDatabase())
            {
                DataAccess.LocalDefaultHelper.DbHelper.ExecuteCommand(
                    "CREATE TABLE Sys_C_Copyright (RecordId TEXT PRIMARY KEY, SoftwareName TEXT, CopyrightDeclare TEXT, CopyrightText TEXT, WebSite TEXT, CopyrightImage BLOB);" +
                    "INSERT INTO Sys_C_Copyright (RecordId, SoftwareName, CopyrightText) VALUES ('C1', 'Data manage', 'All rights reserved')");

                MCopyright copyright = new BCopyright().ReadCopyright();

                Assert.Equal("Data manage", copyright.SoftwareName);
                Assert.Equal("All rights reserved", copyright.CopyrightText);
            }
        }
    }

    [Collection("P003")]
    public class UserListTests
    {
        [Fact]
        public void UserList_ShowsEachUsersStateAndRoles()
        {
            using (new ManageDatabase())
            {
                BUserManage users = new BUserManage();
                users.UpdateRole(new MRoleDefine(true) { RoleId = "R1", RoleName = "Operator", Remark = "" });
                // The user's Normal state and role R1 are the two values the list must show.
                MUserDefine added = new MUserDefine(true) { UserId = "u1", UserAccount = "alice", UserName = "alice", UserPassword = "pw", State = UserStates.Normal };
                added.RoleList = new List<MUserRole> { new MUserRole(true) { UserRoleId = "u1R1", UserId = "u1", RoleId = "R1" } };
                users.UpdateUser(added);

                // The user detail panel below the list fails for want of hidden names; its
                // message boxes are closed as a user would.
                Timer closer = ManageDatabase.AnswerModalBoxes(DialogResult.OK);
                using (Form host = new Form())
                {
                    UecUserManage screen = new UecUserManage();
                    host.Controls.Add(screen);
                    host.Show();
                    UDataGridViewExtend grid = (UDataGridViewExtend)typeof(UecUserManage)
                        .GetField("t_dge_UserList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);
                    // The single saved user is in the first grid row.
                    DataGridViewRow row = grid.Rows[0];
                    // The column is picked by its header caption. Single throws if no column, or
                    // more than one, carries that caption.
                    Func<string, object> cell = caption => row.Cells.Cast<DataGridViewCell>().Single(c => c.OwningColumn.HeaderText == caption).Value;

                    // The captions come from the Manage resources, so the test finds columns by
                    // the same texts the screen displays.
                    Assert.Equal(UserStates.Normal, cell(BRIRITOR.CysaRel.Manage.Properties.Resources.H_231));
                    Assert.Equal("Operator", cell(BRIRITOR.CysaRel.Manage.Properties.Resources.H_235));
                }
                closer.Dispose();
            }
        }

        [Fact]
        public void RoleList_ShowsEachRolesNameAndRemark()
        {
            using (new ManageDatabase())
            {
                new BUserManage().UpdateRole(new MRoleDefine(true) { RoleId = "R1", RoleName = "Operator", Remark = "Runs backups" });

                using (FrmRoleManage dialog = new FrmRoleManage())
                {
                    dialog.Show();
                    UDataGridViewExtend grid = (UDataGridViewExtend)typeof(FrmRoleManage)
                        .GetField("t_dge_Roles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                    DataGridViewRow row = grid.Rows[0];
                    Func<string, object> cell = caption => row.Cells.Cast<DataGridViewCell>().Single(c => c.OwningColumn.HeaderText == caption).Value;

                    Assert.Equal("Operator", cell(BRIRITOR.CysaRel.Manage.Properties.Resources.H_244));
                    // For the role saved with MRoleDefine(true), this column holds false.
                    Assert.Equal(false, cell(BRIRITOR.CysaRel.Manage.Properties.Resources.H_245));
                    Assert.Equal("Runs backups", cell(BRIRITOR.CysaRel.Manage.Properties.Resources.H_317));
                }
            }
        }
    }

    [Collection("P003")]
    public class ClientListTests
    {
        [Fact]
        public void ClientList_ShowsEachClientsComputerAndLoginTime()
        {
            using (ManageDatabase db = new ManageDatabase())
            {
                // One client row is inserted, and its login time is stored as text.
                ManageDatabase.Execute(db.BizFile,
                    "CREATE TABLE Sys_Register_Client (Client_Id TEXT PRIMARY KEY, Machine_Code TEXT, Activate_Date DATETIME, Is_Main_Client INT, Computer_Name TEXT, Local_IP TEXT, Client_Version TEXT, Login_Date DATETIME)",
                    "INSERT INTO Sys_Register_Client VALUES ('C1', 'M1', '2026-01-02 08:00:00', 0, 'OFFICE-PC', '127.0.0.1', '1.0', '2026-01-05 09:30:00')");

                using (Form host = new Form())
                {
                    UecLogout screen = new UecLogout();
                    host.Controls.Add(screen);
                    host.Show();
                    UDataGridViewExtend grid = (UDataGridViewExtend)typeof(UecLogout)
                        .GetField("t_dgv_Client", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);
                    DataGridViewRow row = grid.Rows[0];
                    Func<string, object> cell = caption => row.Cells.Cast<DataGridViewCell>().Single(c => c.OwningColumn.HeaderText == caption).Value;

                    Assert.Equal("OFFICE-PC", cell(BRIRITOR.CysaRel.Manage.Properties.Resources.H_348));
                    // The stored text is expected to come back in the grid as a DateTime value,
                    // not as a string.
                    Assert.Equal(new DateTime(2026, 1, 5, 9, 30, 0), cell(BRIRITOR.CysaRel.Manage.Properties.Resources.H_350));
                }
            }
        }
    }
}
