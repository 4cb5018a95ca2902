/*
 * Shows a dialog that pages through backup file records fetched by FlowEntrance.GetBackupFileList
 * and returns the user's choice in SelectedRecords. Load, Previous and Next all go through
 * ReadRemoteBackupFile. It disables paging, shows the wait panel and runs the fetch on a
 * background delegate. BindBackupFileGrid and RefreshInterfaceSate then pass results or errors
 * back to the UI thread with Invoke and re-enable the controls. m_CurrentIndex and m_TotalCount
 * hold the paging state between loads, and m_IsRunning stops Enter while a fetch is running. On
 * Enter, ReadBackupFiles expands the current row into the list of files to return.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.DataManage.Bll;
using BRIRITOR.DataManage.Model;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.NetLibrary;
using BRIRITOR.NetLibrary.Center2;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.DataManage.RecoveryPanel
{
    internal partial class FrmRemoteFile : UBaseForm
    {
        private FlowEntrance m_FlowManager;                         //业务调用入口
        private DataGridViewStyleConfig m_GridStyle;                //数据表格样式
        /// <summary>
        /// Written on the background thread by ReadRemoteBackupFile's delegate and read on the UI
        /// thread by Enter. It stays true until the page has been bound, because Invoke blocks the
        /// worker until the UI delegate finishes.
        /// </summary>
        private bool m_IsRunning;                                   //准备调度

        /// <summary>
        /// Zero-based and passed straight to GetBackupFileList; the page label adds one for
        /// display.
        /// </summary>
        private int m_CurrentIndex;                                 //当前页码
        /// <summary>
        /// Taken from the last loaded PageCount. It is 0 until the first load succeeds, so Next
        /// cannot advance before then.
        /// </summary>
        private int m_TotalCount;                                   //总页数

        /// <summary>
        /// 备份文件列表
        /// </summary>
        public List<MBackupFile> SelectedRecords { get; private set; }


        #region 构造
        /// <summary>
        ///  构造
        /// </summary>
        public FrmRemoteFile()
        {
            InitializeComponent();

            // 初始化
            m_FlowManager = new FlowEntrance();
            m_GridStyle = CreateGridStyle();
        }
        /// <summary>
        /// 表格页面样式
        /// </summary>
        private DataGridViewStyleConfig CreateGridStyle()
        {
            // Columns are bound by MBackupFile property name, each with resource header text and a
            // pixel width; the grid is read-only.
            DataGridViewStyleConfig m_Config = new DataGridViewStyleConfig();
            m_Config.ReadOnly = true;
            m_Config.Add("BackupMachineNo", Properties.Resources.H_250, 170);
            m_Config.Add("MachineNo", Properties.Resources.H_251, 80);
            m_Config.Add("IsFullPackage", Properties.Resources.H_253, 80);
            m_Config.Add("CreateDate", Properties.Resources.H_252, 120);
            m_Config.Add("FileName", Properties.Resources.H_283, 200);
            return m_Config;
        }
        #endregion


        #region 取数逻辑
        /// <summary>
        /// 绑定备份文件列表
        /// </summary>
        private void BindBackupFileGrid(int pageIndex)
        {
            MBackupFileCollection c_Source = null;
            try
            {
                // Runs on the worker thread started by ReadRemoteBackupFile, not on the UI thread.
                c_Source = m_FlowManager.GetBackupFileList(pageIndex);
            }
            catch (Exception ex)
            {
                // Captures ex and runs on the UI thread, where it first re-enables paging and
                // hides the wait panel, then shows the error.
                AnonymityEventHandle c_Mtd = () =>
                {
                    // 启用页面
                    this.SetControlEnable(true);
                    // A lost connection (a CommException of type Comm) shows a warning with the
                    // message instead of the exception dialog.
                    if (ex is CommException && (ex as CommException).ExceptionType == ExceptionTypes.Comm)
                    {
                        UMessageBox.Waring(ex.Message, DialogSizes.Standard);
                    }
                    else
                    {
                        UMessageBox.Exception(ex);
                    }
                };
                // If the form handle does not exist, for example after the form was closed during
                // the fetch, nothing is shown and the controls are left as they were.
                if (this.Created)
                {
                    this.Invoke(c_Mtd);
                }
                return;
            }
            // 刷新界面
            RefreshInterfaceSate(c_Source);
        }
        /// <summary>
        /// 刷新界面状态
        /// </summary>
        private void RefreshInterfaceSate(MBackupFileCollection mySource)
        {
            AnonymityEventHandle c_Mtd = () =>
            {
                // With PageIndex 0 and PageCount 5, the label formats 1 and 5 into H_013.
                try
                {
                    // 更新界面状态
                    t_lbl_Page.Text = string.Format(Properties.Resources.H_013, mySource.PageIndex + 1, mySource.PageCount);
                    // Setting BindSource and then reassigning BindGridStyle rebinds the grid to
                    // the new page's items.
                    m_GridStyle.BindSource = mySource.Items;
                    t_dgv_Files.BindGridStyle = m_GridStyle;

                    // 启用页面
                    this.SetControlEnable(true);

                    // 更新总页数
                    m_TotalCount = mySource.PageCount;

                    // 更新按钮状态
                    if (mySource.PageIndex == mySource.PageCount - 1) t_btn_Next.Enabled = false;
                    // These run after SetControlEnable(true), so they override it. Next is turned
                    // off on the last page (PageIndex 4 of PageCount 5), and Previous is turned
                    // off only when there are no pages.
                    if (mySource.PageCount == 0) t_btn_Previous.Enabled = false;
                }
                catch (Exception ex)
                {
                    UMessageBox.Exception(ex);
                }
            };
            if (this.Created)
            {
                this.Invoke(c_Mtd);
            }
        }
        #endregion


        #region 业务逻辑
        /// <summary>
        /// 读取远程备份数据
        /// </summary>
        private void ReadRemoteBackupFile()
        {
            // Runs on the UI thread before the worker starts, so the paging buttons stay off and
            // the wait panel stays visible for the whole fetch.
            this.SetControlEnable(false);
            AnonymityEventHandle c_Driver = () =>
            {
                // 置开始
                m_IsRunning = true;
                BindBackupFileGrid(m_CurrentIndex);

                // 置结束
                m_IsRunning = false;
            };
            // Starts the delegate asynchronously with no callback, so the UI thread returns at
            // once. Fetch errors are handled inside BindBackupFileGrid.
            c_Driver.BeginInvoke(null, null);
        }
        /// <summary>
        /// 设置控件状态
        /// </summary>
        private void SetControlEnable(Boolean enable)
        {
            // Enter is not changed here, which is why t_btn_Enter_Click checks m_IsRunning itself.
            t_btn_Next.Enabled = enable;
            t_btn_Previous.Enabled = enable;
            t_uc_WaiteQuery.Visible = !enable;
        }
        /// <summary>
        /// 读取备份文件列表
        /// </summary>
        private List<MBackupFile> ReadBackupFiles()
        {
            MBackupFile c_CurrentFile = t_dgv_Files.CurrentRow.DataBoundItem as MBackupFile;
            if (null == c_CurrentFile)
            {
                UMessageBox.Waring(Properties.Resources.H_009);
                return null;
            }
            // A full package stands alone, so only the current row is returned.
            if (c_CurrentFile.IsFullPackage) return new List<MBackupFile> { c_CurrentFile };

            List<MBackupFile> p_Source = t_dgv_Files.DataSource as List<MBackupFile>;
            List<MBackupFile> r_Files = new List<MBackupFile>();

            // The walk covers only the current page. Example: with rows A, B, C, D, E, B current,
            // C not an auto backup and D a full package, the result is [B, D]. A comes before B, C
            // is skipped, and the loop stops after D. If no full package follows, the walk runs to
            // the last row.
            bool isIgnore = false;
            for (int i = 0; i < p_Source.Count; i++)
            {
                // Once the first row with the current MessageId is reached, the flag stays true;
                // every row before it is skipped.
                if (p_Source[i].MessageId == c_CurrentFile.MessageId) isIgnore = true;
                if (!isIgnore) continue;
                if (!p_Source[i].IsAutoBackup) continue;

                r_Files.Add(p_Source[i]);
                if (p_Source[i].IsFullPackage) break;
            }
            return r_Files;
        }
        #endregion



        #region 页面事件
        /// <summary>
        /// 加载
        /// </summary>
        private void FrmRemoteFile_Load(object sender, EventArgs e)
        {
            try
            {
                // 绑定表格样式
                t_dgv_Files.BindGridStyle = m_GridStyle;
                ReadRemoteBackupFile();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }


        #region 操作分页
        /// <summary>
        /// 上页: t_btn_Previous
        /// </summary>
        private void t_btn_Previous_Click(object sender, EventArgs e)
        {
            try
            {
                // 计算页码
                if (m_CurrentIndex > 0) m_CurrentIndex--;
                // On the first page the index stays 0 and that page is reloaded.
                ReadRemoteBackupFile();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 下页: t_btn_Next
        /// </summary>
        private void t_btn_Next_Click(object sender, EventArgs e)
        {
            try
            {
                // 计算页码
                if (m_CurrentIndex < m_TotalCount - 1) m_CurrentIndex++;
                // On the last page, or before any page count is known, the index does not change
                // and the current page is reloaded.
                ReadRemoteBackupFile();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        #endregion


        #region 操作按钮
        /// <summary>
        /// 确定: t_btn_Enter_Click
        /// </summary>
        private void t_btn_Enter_Click(object sender, EventArgs e)
        {
            // 判断操作
            if (m_IsRunning)
            {
                // A fetch is still running, so the grid may be about to be replaced.
                UMessageBox.Waring(Properties.Resources.H_014);
                return;
            }
            if (t_dgv_Files.CurrentRow == null)
            {
                UMessageBox.Waring(Properties.Resources.H_009);
                return;
            }

            // 获取列表
            MBackupFile c_CurrentFile = t_dgv_Files.CurrentRow.DataBoundItem as MBackupFile;
            if (null == c_CurrentFile)
            {
                UMessageBox.Waring(Properties.Resources.H_009);
                return;
            }

            try
            {
                // SelectedRecords is set before DialogResult, so the caller can read it once the
                // dialog returns OK.
                this.SelectedRecords = ReadBackupFiles();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 取消: t_btn_Cancel_Click
        /// </summary>
        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            // The designer sets DialogResult.Cancel on this button, so the dialog closes with
            // Cancel.
            this.Close();
        }
        #endregion
        #endregion
    }
}
