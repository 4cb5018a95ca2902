/*
 * Lists client sessions in a grid and logs out the one the user picks. On load it creates a
 * BClientManage, fetches its client collection and binds it through a DataGridViewStyleConfig with
 * one checkbox column and four text columns. The Logout button acts on the grid's current row. For
 * a main client it calls LogoutSoftware and force-exits the application; for any other client it
 * logs out that client and removes it from the bound list.
 */
using System;
using System.ComponentModel;
using BRIRITOR.ClientUpdate.LocalDB;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.Common.Log;
using System.Windows.Forms;
using BRIRITOR.CysaRel.Manage.Properties;
using BRIRITOR.CysaRel.Manage;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.Logout
{
    partial class UecLogout : UserControl
    {
        /// <summary>
        /// Stays null until the Load handler runs, and the methods below rely on Load having set
        /// it.
        /// </summary>
        BClientManage m_ClientManager = null;

        public UecLogout()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 绑定用户
        /// </summary>
        private void BindClientList()
        {
            BindingList<MClientInfo> myList = m_ClientManager.GetClientCollection();
            DataGridViewStyleConfig gridConfig = new DataGridViewStyleConfig();
            gridConfig.BindSource = myList;
            gridConfig.AddCheckBox("IsSelected", Resources.H_346, 80, true,false);
            gridConfig.Add("WindowsAccount", Resources.H_347, 120);
            gridConfig.Add("ComputerName", Resources.H_348, 120);
            gridConfig.Add("UserName", Resources.H_349, 100);
            gridConfig.Add("LoginDate", Resources.H_350, 100);
            t_dgv_Client.BindGridStyle = gridConfig;
        }

        /// <summary>
        /// 注销客户端
        /// </summary>
        /// <param name="myModel"></param>
        private void LogoutClient(MClientInfo myModel)
        {
            m_ClientManager.LogoutClient(myModel);
            // Removing the item from the bound BindingList drops its row from the grid without
            // rebinding, so the data source must still be the list set in BindClientList.
            BindingList<MClientInfo> myDataSource = t_dgv_Client.DataSource as BindingList<MClientInfo>;
            myDataSource.Remove(myModel);
        }

        #region  事件过程
        private void UecLogout_Load(object sender, EventArgs e)
        {
            try
            {
                // If creating the manager or binding the list throws, the error is shown and the
                // grid stays unbound.
                m_ClientManager = new BClientManage();
                BindClientList();
            }
            catch (Exception myExc)
            {
                UMessageBox.Exception(myExc);
            }
        }

        private void t_btn_Logout_Click(object sender, EventArgs e)
        {
            // With no current row there is no item to log out, so the user is warned and nothing
            // else runs.
            if (t_dgv_Client.CurrentRow == null)
            {
                UMessageBox.Waring(Resources.H_351);
                return;
            }
            try
            {               
                // The item acted on is the current row, not the rows ticked in the IsSelected
                // column.
                MClientInfo myModel = t_dgv_Client.CurrentRow.DataBoundItem as MClientInfo;
                if (myModel.IsMainClient == true)
                {
                    if (UMessageBox.Ask(Resources.H_352)
                        != DialogResult.Yes)
                    {
                        return;
                    }
                    // The user confirms first and the message is shown next, so it appears before
                    // the application is closed.
                    m_ClientManager.LogoutSoftware();
                    UMessageBox.Enter(Resources.H_354);
                    FormManage.ForceExitApp();
                }
                else
                {
                    if (UMessageBox.Ask(Resources.H_353)
                                != DialogResult.Yes)
                    {
                        return;
                    }
                    LogoutClient(myModel);
                    UMessageBox.Enter(Resources.H_354);
                }
            }
            catch (Exception myEx)
            {
                UMessageBox.Exception(myEx);
            }
        }
        #endregion
    }
}
