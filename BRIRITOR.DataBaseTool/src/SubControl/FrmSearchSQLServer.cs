/*
 * Dialog for choosing a SQL Server instance. On Shown it fills the local tree synchronously. It
 * then starts network enumeration on a delegate's BeginInvoke, and the completion callback
 * marshals the tree rebuild back to the UI thread through Invoke. The result passes from the
 * worker to the UI through the m_NetSQLServer field. OK takes the selected node text from the
 * active tab into SelectedServer and closes with DialogResult.OK. Double-clicking either tree goes
 * through the same check.
 */
using System;
using System.Data;
using System.Net;
using System.Windows.Forms;
using System.Data.Sql;

using BRIRITOR.UStyle;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.DataBaseTool.Bll;
using BRIRITOR.DataBaseTool.Model;

namespace BRIRITOR.DataBaseTool.SubControl
{
    internal partial class FrmSearchSQLServer: UBaseForm
    {
        #region 构造方法

        public FrmSearchSQLServer()
        {
            InitializeComponent();
        }
        #endregion

        #region 属性

        /// <summary>
        /// Set only on the OK path to the chosen node's text, for example "PC1\SQLEXPRESS". It
        /// stays null when the dialog is cancelled.
        /// </summary>
        public string SelectedServer
        {
            get;
            private set;
        }
        #endregion

        #region 字段

        /// <summary>
        /// Written on the worker thread and read on the UI thread after the callback fires. A null
        /// value means the enumeration yielded no table.
        /// </summary>
        private DataTable m_NetSQLServer = null;
        #endregion

        #region 事件

        private void FrmSearchSQLServer_Shown(object sender, System.EventArgs e)
        {
            ReadLocalSQLServer();
            // The local list is already built before this blocking network search starts, so the
            // form stays responsive while it runs.
            AnonymityEventHandle eventhandle = new AnonymityEventHandle(ReadNetSQLServer);
            eventhandle.BeginInvoke(new AsyncCallback(AfterReadNetSQLServer), null);
        }
        //***************************************
        private void t_tv_LocalServer_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Passes null sender and args, which the OK handler never reads.
            t_btn_OK_Click(null, null);
        }
        //***************************************
        private void t_tv_NetServer_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            t_btn_OK_Click(null, null);
        }
        //***************************************
        private void t_btn_OK_Click(object sender, System.EventArgs e)
        {
            UTreeView currentView = null;
            // Tab index 0 maps to the local tree, and any other index maps to the network tree.
            if(t_tab_Server.SelectedIndex == 0)
                currentView = t_tv_LocalServer;
            else
                currentView = t_tv_NetServer;
            // Root nodes and the placeholder node carry the tag "nothing". Selecting one shows a
            // message and keeps the dialog open.
            if (currentView.SelectedNode == null || currentView.SelectedNode.Tag as string == "nothing")
            {
                UMessageBox.Enter(Properties.Resources.HeaderText013);
                return;
            }
            SelectedServer = currentView.SelectedNode.Text;
            DialogResult = DialogResult.OK;
            Close();
        }
		//***************************************
        private void t_btn_Cancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion

        #region 私有方法

        private void ReadLocalSQLServer()
        {
            BSQLInstanceManage manage = new BSQLInstanceManage();
            System.Collections.Generic.List<string> instances = manage.GetSqlInstances();
            // A null list returns before the root is added, so the local tree stays empty.
            if (instances == null)  return;
            string machineName = manage.GetCurrentComputerName();       
            if(string.IsNullOrEmpty(machineName)) 
                machineName = Dns.GetHostName().ToUpper();
			TreeNode tmpRoot = new TreeNode();
			tmpRoot.Text = "本机";
			tmpRoot.Tag = "nothing";
			tmpRoot.ImageIndex = 0;
			t_tv_LocalServer.Nodes.Add(tmpRoot);
			foreach (string instanceName in instances)
			{
				TreeNode tmpNode = new TreeNode();
				tmpNode.ImageIndex = 0;
				// An empty instance name yields the bare machine name. Otherwise machine "PC1" and
				// instance "SQLEXPRESS" give "PC1\SQLEXPRESS".
				if (string.IsNullOrEmpty(instanceName))
					tmpNode.Text = machineName;
				else
					tmpNode.Text = string.Format("{0}\\{1}", machineName, instanceName);
				tmpRoot.Nodes.Add(tmpNode);
			}
            t_tv_LocalServer.ExpandAll();
        }
        //***************************************
        private void ReadNetSQLServer()
        {
            m_NetSQLServer = SqlDataSourceEnumerator.Instance.GetDataSources();
        }
        //***************************************
        private void AfterReadNetSQLServer(IAsyncResult myResult)
        {
            // This overload runs on the async callback thread. It calls Invoke only when Created
            // is true, so the other overload runs on the UI thread.
            AnonymityEventHandle eventhandle = new AnonymityEventHandle(AfterReadNetSQLServer);
            if (Created)
                Invoke(eventhandle);
        }
        //***************************************
        private void AfterReadNetSQLServer()
        {
            // On null, the placeholder is kept and only its text changes, so its "nothing" tag
            // still blocks OK.
            if (m_NetSQLServer == null)
            {
                t_tv_NetServer.Nodes[0].Text = Properties.Resources.HeaderText012;
                return;
            }

            // Removes the placeholder before the results are built.
            t_tv_NetServer.Nodes.Clear();
            TreeNode tmpRoot = new TreeNode();
            tmpRoot.Text = "本机";
            tmpRoot.Tag = "nothing";
            tmpRoot.ImageIndex = 0;
            t_tv_NetServer.Nodes.Add(tmpRoot);
            foreach (DataRow tmpRow in m_NetSQLServer.Rows)
            {
                string serverName = tmpRow["ServerName"] as string;
                // Rows without a server name are skipped. Both names are uppercased, so "pc2" and
                // "sqlexpress" give "PC2\SQLEXPRESS".
                if (string.IsNullOrEmpty(serverName)) continue;
                serverName = serverName.ToUpper();
                string instanceName = tmpRow["InstanceName"] as string;
                TreeNode tmpNode = new TreeNode();
                tmpNode.ImageIndex = 0;
                if (string.IsNullOrEmpty(instanceName))
                    tmpNode.Text = serverName;
                else
                    tmpNode.Text = serverName + "\\" + instanceName.ToUpper();
                tmpRoot.Nodes.Add(tmpNode);
            }
            t_tv_NetServer.ExpandAll();
        }
        #endregion
    }
}
