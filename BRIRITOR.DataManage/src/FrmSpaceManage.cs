/*
 * Shows a paged grid of backup files from a server, lets the user page through it, filter by the
 * auto-archive checkbox, and delete selected records, alongside a label with account space info.
 * Server calls run on thread-pool threads through delegate BeginInvoke, and every UI update is
 * sent back with Invoke, guarded by Created. ReadRemoteBackupFile drives each load: it disables
 * the paging buttons, fetches m_CurrentIndex in the background, and RefreshInterfaceState rebinds
 * the grid and re-enables the controls. A delete runs DeleteBackupFiles and then either trims the
 * grid locally or reloads the current page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.UStyle;
using BRIRITOR.DataManage.Bll;
using BRIRITOR.DataManage.Model;
using BRIRITOR.DataManage.Properties;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.UStyle.Model;
using BRIRITOR.Common;
using BRIRITOR.CysaRel;

namespace BRIRITOR.DataManage
{
    internal class FrmSpaceManage : UBaseForm
    {
        #region 构造函数及全局变量

        public FrmSpaceManage()
        {
            InitializeComponent();
            m_FlowManager = new FlowEntrance();
            m_GridStyle = CreateGridStyle();
        }

        /// <summary>
        /// Holds the grid layout built once in the constructor; each rebind only swaps its
        /// BindSource.
        /// </summary>
        private FlowEntrance m_FlowManager;
        private DataGridViewStyleConfig m_GridStyle;
        /// <summary>
        /// Set by the background load while it runs; the delete handler reads it to refuse deleting
        /// during a load.
        /// </summary>
        private bool m_IsRunning;
        /// <summary>
        /// Zero-based page index sent to the server and kept within 0..m_TotalCount-1 by the paging
        /// handlers.
        /// </summary>
        private int m_CurrentIndex;
        /// <summary>
        /// Stores the server's page count, not a record count, copied from each loaded collection.
        /// </summary>
        private int m_TotalCount;

        /// <summary>
        /// 获取或设置删除的记录集合
        /// </summary>
        public List<MBackupFile> SelectedRecords { get; private set; }

        #endregion

        /// <summary>
        /// 创建UGridView的列配置信息
        /// </summary>
        private DataGridViewStyleConfig CreateGridStyle()
        {
            // The first column is the row selection column that GetSelectedRows in the delete
            // handler relies on; the other five are bound to MBackupFile properties by name, and
            // "FileName" is also read by SetGridSource.
            DataGridViewStyleConfig gridStyle = new DataGridViewStyleConfig();
            gridStyle.ReadOnly = true;
            gridStyle.AddSelectedColumn("CycleAchieveList", 60, true);
            gridStyle.Add("FileName", Resources.H_250, 170);
            gridStyle.Add("Field_AchieveFileType", Resources.H_251, 80);
            gridStyle.Add("FileSize", Resources.H_253, 80);
            gridStyle.Add("Field_ModuleDescription", Resources.H_252, 120);
            gridStyle.Add("StorePath", Resources.H_283, 200);
            return gridStyle;
        }

        /// <summary>
        /// 分页绑定列表
        /// </summary>
        /// <param name="pageIndex">当前页码索引, 从 0 开始。</param>
        /// <param name="includeAuto">是否自动归档的文件</param>
        private void BindBackupFileGrid(int pageIndex, bool includeAuto)
        {
            try
            {
                // Runs on a background thread, so any failure here must be marshalled to the UI
                // thread before it can touch controls or show a dialog.
                MBackupFileCollection collection = m_FlowManager.GetHandBackFiles(pageIndex, includeAuto);
                this.RefreshInterfaceState(collection);
            }
            catch (Exception ex)
            {
                // Invoke on a form whose handle has not been created throws, so errors arriving
                // after the form is gone are dropped.
                if (Created)
                    Invoke(new Action(() =>
                    {
                        SetControlEnable(true);
                        // Exceptions whose Source is "StateException" are shown as a plain
                        // warning; all others get the full exception dialog.
                        if (ex.Source == "StateException")
                            UMessageBox.Waring(ex.Message, DialogSizes.Wide);
                        else
                            UMessageBox.Exception(ex);
                    }));
            }
        }
        
        /// <summary>
        /// 刷新界面状态
        /// </summary>
        private void RefreshInterfaceState(MBackupFileCollection mySource)
        {
            AnonymityEventHandle action = new AnonymityEventHandle(() =>
                {
                    try
                    {
                        // Page index and count come back from the server; for PageIndex 0 and
                        // PageCount 3 the label is formatted with 1 and 3.
                        m_TotalCount = mySource.PageCount;
                        t_lbl_Page.Text = string.Format(Resources.H_013, mySource.PageIndex + 1, mySource.PageCount);
                        this.SetGridSource(mySource.Items);
                        // Re-enabling both paging buttons first means the checks below can only
                        // switch them off again.
                        SetControlEnable(true);

                        //设置翻页按钮状态

                        if (mySource.PageIndex == mySource.PageCount - 1)
                            t_btn_Next.Enabled = false;
                        // With PageCount 0, PageIndex 0 does not equal -1, so Next stays enabled
                        // and only Previous is disabled here.
                        if (mySource.PageCount == 0)
                            t_btn_Previous.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                        UMessageBox.Exception(ex);
                    }
                });

            if (this.Created)
                this.Invoke(action);
        }

        /// <summary>
        /// 绑定列表数据源
        /// </summary>
        /// <param name="mySource">数据源</param>
        private void SetGridSource(List<MBackupFile> mySource)
        {
            m_GridStyle.BindSource = mySource;
            t_dgv_Files.BindGridStyle = m_GridStyle;
            // Greying applies only when auto-archived files are included and the user is not a
            // system administrator.
            if (!t_ckb_Auto.Checked) return;
            if (FrameRunConfig.SysAdm) return;
            foreach (DataGridViewRow row in t_dgv_Files.Rows)
            {
                string fileName = row.Cells["FileName"].Value.ToString();
                // Rows whose file name lacks the text "自动" become read-only and light grey, so
                // ordinary users see but cannot edit them.
                if (!fileName.Contains("自动"))
                {
                    row.ReadOnly = true;
                    row.DefaultCellStyle.BackColor = Color.LightGray;
                }
            }
        }

        /// <summary>
        /// 读取服务器归档记录
        /// </summary>
        private void ReadRemoteBackupFile()
        {
            SetControlEnable(false);
            // The checkbox is read here on the UI thread, because the background delegate must not
            // touch controls.
            Boolean includeAuto = t_ckb_Auto.Checked;
            AnonymityEventHandle action = () =>
            {
                m_IsRunning = true;
                this.BindBackupFileGrid(m_CurrentIndex, includeAuto);
                m_IsRunning = false;
            };

            // Returns at once; the page arrives later through RefreshInterfaceState or the error
            // path in BindBackupFileGrid.
            action.BeginInvoke(null, null);
        }

        /// <summary>
        /// 设置控件可用状态
        /// </summary>
        private void SetControlEnable(Boolean enable)
        {
            t_btn_Next.Enabled = enable;
            t_btn_Previous.Enabled = enable;
            // The waiting panel is shown exactly while the paging buttons are disabled.
            t_uc_WaiteQuery.Visible = !enable;
        }

        #region 删除数据

        /// <summary>
        /// 执行删除数据
        /// </summary>
        private void BeginDelete(List<MBackupFile> myCollection)
        {
            SetControlEnable(false);
            Action action = new Action(() =>
            {
                try
                {
                    m_FlowManager.DeleteBackupFiles(myCollection);
                    // Called on the background thread after the server delete succeeds; a failure
                    // in either call goes to the catch below.
                    this.ReRefreshRecord(myCollection);
                }
                catch (Exception ex)
                {
                    if (this.Created)
                        this.Invoke(new Action(() =>
                        {
                            UMessageBox.Exception(ex);
                            this.SetControlEnable(true);
                        }));
                }
            });

            action.BeginInvoke(null, null);
        }

        /// <summary>
        /// 删除后刷新记录
        /// </summary>
        /// <param name="myCollection">要移除的记录</param>
        private void ReRefreshRecord(List<MBackupFile> myCollection)
        {
            // On the last page nothing moves up to fill the gap, so the deleted rows are removed
            // from the bound list locally; on any other page records shift, so the page is fetched
            // again.
            if (m_CurrentIndex == m_TotalCount - 1)
            {
                if (Created)
                    Invoke(new Action(() =>
                        {
                            //获取原有的记录
                            List<MBackupFile> response = t_dgv_Files.DataSource as List<MBackupFile>;
                            //把 被删除的记录剔除了 

                            foreach (MBackupFile file in myCollection)
                                response.Remove(file);

                            //再次重新绑定 DataGridView
                            this.SetGridSource(response);
                            SetControlEnable(true);
                        }));
            }
            else
            {
                if (Created)
                    Invoke(new Action(() =>
                    {
                        SetControlEnable(true);
                        // ReadRemoteBackupFile disables the buttons again right away, so enabling
                        // them on the line above only matters briefly.
                        this.ReadRemoteBackupFile();
                    }));
            }
        }

        #endregion

        #region 定义界面事件


        /// <summary>
        /// 刷新账户空间信息
        /// </summary>
        private void RefreshAccountSpaceInfo()
        {
            Action action = new Action(() =>
            {
                string myText = string.Empty;
                try
                {
                    SpaceManage manage = new SpaceManage();
                    // Runs off the UI thread; a failure is written into the label text as a
                    // formatted message instead of a dialog.
                    myText = manage.GetAccountSpaceInfo();
                }
                catch (Exception ex)
                {
                    myText = string.Format(Resources.H_017, ex.Message);
                }

                // The label update is marshalled to the UI thread and skipped if the form has no
                // handle.
                Action action2 = () => t_lbl_AccountInfo.Text = myText;

                if (this.Created)
                    this.Invoke(action2);
            });

            action.BeginInvoke(null, null);
        }
        #endregion

        #region 窗体加载及用户操作

        /// <summary>
        /// 加载窗体
        /// </summary>
        private void FrmSpaceManage_Load(object sender, EventArgs e)
        {
            try
            {
                this.RefreshAccountSpaceInfo();
                // Binds the column layout before the first page arrives, so the grid shows its
                // headers while the background load runs.
                t_dgv_Files.BindGridStyle = m_GridStyle;
                this.ReadRemoteBackupFile();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 关闭窗体
        /// </summary>
        private void t_btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 上一页
        /// </summary>
        private void t_btn_Previous_Click(object sender, EventArgs e)
        {
            try
            {
                // On page 0 the index stays 0 and the same page is reloaded.
                if (m_CurrentIndex > 0) m_CurrentIndex--;
                this.ReadRemoteBackupFile();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 下一页
        /// </summary>
        private void t_btn_Next_Click(object sender, EventArgs e)
        {
            try
            {
                // With 3 pages and index 2 the index stays 2, so the last page is fetched again.
                if (m_CurrentIndex < m_TotalCount - 1) m_CurrentIndex++;
                this.ReadRemoteBackupFile();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        private void t_btn_Delete_Click(object sender, EventArgs e)
        {
            // A delete is refused while a page load is in flight, so the selection cannot come
            // from a grid that is about to be rebound.
            if (m_IsRunning)
            {
                UMessageBox.Waring(Resources.H_014, DialogSizes.Standard);
                return;
            }

            try
            {
                // The grid's selection column decides which records are picked; null or an empty
                // list stops here with a warning.
                List<MBackupFile> myCollection = t_dgv_Files.GetSelectedRows<MBackupFile>();

                if (myCollection == null || myCollection.Count == 0)
                {
                    UMessageBox.Waring(Resources.H_279, DialogSizes.Standard);
                    return;
                }

                // Only an explicit No cancels; any other result from the question dialog goes on
                // to delete.
                if (UMessageBox.Ask(Resources.H_280, DialogSizes.Standard) == DialogResult.No)
                    return;

                this.BeginDelete(myCollection);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 自动归档状态改变
        /// </summary>
        private void t_ckb_Auto_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Page numbering differs once the filter changes, so paging restarts at the first
                // page.
                m_CurrentIndex = 0;
                this.ReadRemoteBackupFile();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        #endregion

        #region 窗体设计器生成的代码

        private IContainer components = null;
        private UProgressPanel t_uc_WaiteQuery;
        private UButton t_btn_Close;
        private UButton t_btn_Delete;
        private UButton t_btn_Next;
        private UButton t_btn_Previous;
        private ULabel t_lbl_Page;
        private UDataGridViewExtend t_dgv_Files;
        private UCheckBox t_ckb_Auto;
        private ULabel t_lbl_AccountInfo;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container that the designer-created components were registered with,
            // then lets the base form release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The Close button returns DialogResult.Cancel and is the form's
        /// CancelButton, so Esc closes the form; the waiting panel starts hidden over the grid.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.t_uc_WaiteQuery = new UProgressPanel();
            this.t_btn_Close = new UButton(this.components);
            this.t_btn_Delete = new UButton(this.components);
            this.t_btn_Next = new UButton(this.components);
            this.t_btn_Previous = new UButton(this.components);
            this.t_lbl_Page = new ULabel(this.components);
            this.t_dgv_Files = new UDataGridViewExtend(this.components);
            this.t_ckb_Auto = new UCheckBox(this.components);
            this.t_lbl_AccountInfo = new ULabel(this.components);
            ((ISupportInitialize)(this.t_dgv_Files)).BeginInit();
            this.SuspendLayout();
            // 
            // t_uc_WaiteQuery
            // 
            this.t_uc_WaiteQuery.BackColor = Color.White;
            this.t_uc_WaiteQuery.BorderStyle = BorderStyle.FixedSingle;
            this.t_uc_WaiteQuery.Description = "";
            this.t_uc_WaiteQuery.DescriptionFont = new Font("", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.t_uc_WaiteQuery.Location = new Point(197, 208);
            this.t_uc_WaiteQuery.MaximumSize = new Size(600, 86);
            this.t_uc_WaiteQuery.MinimumSize = new Size(260, 64);
            this.t_uc_WaiteQuery.Name = "t_uc_WaiteQuery";
            this.t_uc_WaiteQuery.Size = new Size(300, 75);
            this.t_uc_WaiteQuery.TabIndex = 1;
            this.t_uc_WaiteQuery.TitleFont = new Font("", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.t_uc_WaiteQuery.Visible = false;
            // 
            // t_btn_Close
            // 
            this.t_btn_Close.BackColor = Color.Transparent;
            this.t_btn_Close.DialogResult = DialogResult.Cancel;
            this.t_btn_Close.ImageOffset = new Point(0, 0);
            this.t_btn_Close.Location = new Point(621, 449);
            this.t_btn_Close.Name = "t_btn_Close";
            this.t_btn_Close.Size = new Size(65, 23);
            this.t_btn_Close.TabIndex = 13;
            this.t_btn_Close.Text = "";
            this.t_btn_Close.UseVisualStyleBackColor = false;
            this.t_btn_Close.Click += new EventHandler(this.t_btn_Close_Click);
            // 
            // t_btn_Delete
            // 
            this.t_btn_Delete.BackColor = Color.Transparent;
            this.t_btn_Delete.ImageOffset = new Point(0, 0);
            this.t_btn_Delete.Location = new Point(550, 449);
            this.t_btn_Delete.Name = "t_btn_Delete";
            this.t_btn_Delete.Size = new Size(65, 23);
            this.t_btn_Delete.TabIndex = 12;
            this.t_btn_Delete.Text = "";
            this.t_btn_Delete.UseVisualStyleBackColor = false;
            this.t_btn_Delete.Click += new EventHandler(this.t_btn_Delete_Click);
            // 
            // t_btn_Next
            // 
            this.t_btn_Next.BackColor = Color.Transparent;
            this.t_btn_Next.ImageOffset = new Point(0, 0);
            this.t_btn_Next.Location = new Point(479, 449);
            this.t_btn_Next.Name = "t_btn_Next";
            this.t_btn_Next.Size = new Size(65, 23);
            this.t_btn_Next.TabIndex = 11;
            this.t_btn_Next.Text = "";
            this.t_btn_Next.UseVisualStyleBackColor = false;
            this.t_btn_Next.Click += new EventHandler(this.t_btn_Next_Click);
            // 
            // t_btn_Previous
            // 
            this.t_btn_Previous.BackColor = Color.Transparent;
            this.t_btn_Previous.ImageOffset = new Point(0, 0);
            this.t_btn_Previous.Location = new Point(408, 449);
            this.t_btn_Previous.Name = "t_btn_Previous";
            this.t_btn_Previous.Size = new Size(65, 23);
            this.t_btn_Previous.TabIndex = 10;
            this.t_btn_Previous.Text = "";
            this.t_btn_Previous.UseVisualStyleBackColor = false;
            this.t_btn_Previous.Click += new EventHandler(this.t_btn_Previous_Click);
            // 
            // t_lbl_Page
            // 
            this.t_lbl_Page.AutoSize = true;
            this.t_lbl_Page.BackColor = Color.Transparent;
            this.t_lbl_Page.Location = new Point(7, 449);
            this.t_lbl_Page.Name = "t_lbl_Page";
            this.t_lbl_Page.Size = new Size(59, 12);
            this.t_lbl_Page.TabIndex = 9;
            this.t_lbl_Page.Text = "";
            // 
            // t_dgv_Files
            // 
            this.t_dgv_Files.AllowFilter = false;
            this.t_dgv_Files.AllowUserToAddRows = false;
            this.t_dgv_Files.AllowUserToOrderColumns = true;
            alternatingStyle.BackColor = Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(245)))), ((int)(((byte)(249)))));
            this.t_dgv_Files.AlternatingRowsDefaultCellStyle = alternatingStyle;
            this.t_dgv_Files.BackgroundColor = Color.White;
            this.t_dgv_Files.BindGridStyle = null;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.Padding = new Padding(0, 2, 0, 1);
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.t_dgv_Files.ColumnHeadersDefaultCellStyle = headerStyle;
            this.t_dgv_Files.ColumnHeadersHeight = 32;
            this.t_dgv_Files.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.t_dgv_Files.ExcelExportConfig = null;
            this.t_dgv_Files.Location = new Point(9, 65);
            this.t_dgv_Files.Name = "t_dgv_Files";
            this.t_dgv_Files.RowHeadersWidth = 24;
            this.t_dgv_Files.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            rowsStyle.BackColor = Color.White;
            rowsStyle.SelectionBackColor = Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            rowsStyle.SelectionForeColor = Color.Black;
            this.t_dgv_Files.RowsDefaultCellStyle = rowsStyle;
            this.t_dgv_Files.RowTemplate.Height = 23;
            this.t_dgv_Files.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.t_dgv_Files.Size = new Size(678, 374);
            this.t_dgv_Files.TabIndex = 8;
            // 
            // t_ckb_Auto
            // 
            this.t_ckb_Auto.AutoSize = true;
            this.t_ckb_Auto.BackColor = Color.Transparent;
            this.t_ckb_Auto.Location = new Point(570, 42);
            this.t_ckb_Auto.Name = "t_ckb_Auto";
            this.t_ckb_Auto.ReadOnlyColor = ReadOnlyColors.Standard;
            this.t_ckb_Auto.Size = new Size(120, 16);
            this.t_ckb_Auto.TabIndex = 14;
            this.t_ckb_Auto.Text = "";
            this.t_ckb_Auto.UseVisualStyleBackColor = false;
            this.t_ckb_Auto.CheckedChanged += new EventHandler(this.t_ckb_Auto_CheckedChanged);
            // 
            // t_lbl_AccountInfo
            // 
            this.t_lbl_AccountInfo.AutoEllipsis = true;
            this.t_lbl_AccountInfo.BackColor = Color.Transparent;
            this.t_lbl_AccountInfo.Location = new Point(7, 44);
            this.t_lbl_AccountInfo.Name = "t_lbl_AccountInfo";
            this.t_lbl_AccountInfo.Size = new Size(400, 18);
            this.t_lbl_AccountInfo.TabIndex = 15;
            this.t_lbl_AccountInfo.Text = "";
            // 
            // FrmSpaceManage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.t_btn_Close;
            this.ClientSize = new Size(695, 486);
            this.Controls.Add(this.t_lbl_AccountInfo);
            this.Controls.Add(this.t_ckb_Auto);
            this.Controls.Add(this.t_uc_WaiteQuery);
            this.Controls.Add(this.t_btn_Close);
            this.Controls.Add(this.t_btn_Delete);
            this.Controls.Add(this.t_btn_Next);
            this.Controls.Add(this.t_btn_Previous);
            this.Controls.Add(this.t_lbl_Page);
            this.Controls.Add(this.t_dgv_Files);
            this.Name = "FrmSpaceManage";
            this.Padding = new Padding(1, 36, 1, 1);
            this.Text = "";
            this.Load += new EventHandler(this.FrmSpaceManage_Load);
            ((ISupportInitialize)(this.t_dgv_Files)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
