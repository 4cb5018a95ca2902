/*
 * Lets the user choose which roles a user belongs to from a checkbox grid, and writes that choice
 * back onto CurrentUser. CurrentUser must be set before the form loads, because loading reads its
 * RoleList. On load, the grid is styled and filled with every role, and rows whose RoleId is
 * already in the user's list are ticked. Adding a role opens a dialog and, on OK, reloads the
 * grid. Confirming rebuilds CurrentUser.RoleList from the selected rows and closes the form with
 * OK.
 */
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.UStyle;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom
{
    internal partial class FrmUserRoleSetting : BRIRITOR.UStyle.UBaseForm
    {
        public FrmUserRoleSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 当前选择的用户
        /// </summary>
        public MUserDefine CurrentUser { get; set; }

        private void RoleSetting_Load(object sender, EventArgs e)
        {
            try
            {
                BRIRITOR.UStyle.GridEx.DataGridViewStyleConfig mStyle = new BRIRITOR.UStyle.GridEx.DataGridViewStyleConfig();
                mStyle.EndColumnAutoSize = true;

                mStyle.AddSelectedColumn("xz", 60, true);

                mStyle.Add("RoleName", Properties.Resources.H_244, 120);
                mStyle.Add("Remark", Properties.Resources.H_246, 120);

                // RoleId stays in the grid as a hidden column so that rows can be matched by id
                // when the user's current roles are pre-ticked.
                mStyle.AddHide("RoleId");


                BUserManage mBusinse = new BUserManage();
                mStyle.BindSource = mBusinse.GetRoles();

                this.t_dge_Roles.BindGridStyle = mStyle;

                // A null or empty RoleList leaves every row unticked.
                if (null != CurrentUser.RoleList && CurrentUser.RoleList.Count > 0)
                {
                    List<String> mList = new List<string>();

                    foreach (MUserRole item in CurrentUser.RoleList)
                        mList.Add(item.RoleId);

                    this.t_dge_Roles.SetCheckStatus("RoleId", mList.ToArray());
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_btn_AddRole_Click(object sender, EventArgs e)
        {
            FrmBaseRoleInfo mFrm = new FrmBaseRoleInfo();
            mFrm.IsNewRole = true;
            mFrm.ShowDialog();

            if (mFrm.DialogResult != DialogResult.OK)
                return;

            // Rebuilds the style and data source so the newly added role appears, then ticks the
            // user's saved roles again.
            RoleSetting_Load(null, null);
        }

        private void t_btn_OK_Click(object sender, EventArgs e)
        {
            try
            {
                List<BRIRITOR.CysaRel.AuthInfo.MRoleDefine> mRows = t_dge_Roles.GetSelectedRows<MRoleDefine>();
                // An empty selection blocks confirming, so this path never gives a user zero
                // roles.
                if (mRows.Count == 0)
                {
                    UMessageBox.Enter(BRIRITOR.CysaRel.Manage.Properties.Resources.H_241);
                    return;
                }

                // The old entries are discarded rather than merged. Each chosen role gets a fresh
                // record with a new UUID, flagged as an addition by SetAdd.
                CurrentUser.RoleList = new List<MUserRole>();

                foreach (MRoleDefine item in mRows)
                {
                    MUserRole mRole = new MUserRole();
                    mRole.ModelInstance.SetAdd();
                    mRole.UserRoleId = LocalCodeManage.CreateUUID();

                    mRole.UserId = CurrentUser.UserId;
                    mRole.RoleId = item.RoleId;
                    mRole.RoleName = item.RoleName;

                    CurrentUser.RoleList.Add(mRole);
                }

                // Callers can check for OK to know that RoleList was rebuilt.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            // Cancelling leaves CurrentUser.RoleList untouched.
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
