using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BRIRITOR.CysaRel.AuthInfo;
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
                    if (true.Equals(row.Cells["selno"].Value)) checkedOnOpen.Add(role.RoleId);
                    if (roleIds.Length > 0) row.Cells["selno"].Value = roleIds.Contains(role.RoleId);
                }
                typeof(FrmUserRoleSetting).GetMethod("t_btn_OK_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(dialog, new object[] { null, EventArgs.Empty });
            }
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
                users.UpdateUser(added);

                // A failure would open the exception box modally; it is recorded and closed.
                List<Exception> shown = new List<Exception>();
                UStyleConfig.AfterOpenExceptionForm = ex => shown.Add(ex);
                Timer closer = new Timer { Interval = 100 };
                closer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form.Modal) form.DialogResult = DialogResult.OK;
                    }
                };
                closer.Start();
                MUserDefine user = users.GetUsersWithSub().Single();
                List<string> checkedOnOpen = ChooseRoles(users, user);
                ChooseRoles(users, user, "R2");
                ChooseRoles(users, user, "R1");
                closer.Dispose();
                UStyleConfig.AfterOpenExceptionForm = null;

                Assert.True(shown.Count == 0, string.Join("\n", shown.Select(x => x.ToString())));
                Assert.Equal(new[] { "R1" }, checkedOnOpen);
                Assert.Equal("Operator", users.GetUsersWithSub().Single().RoleNameList);
            }
        }
    }
}
