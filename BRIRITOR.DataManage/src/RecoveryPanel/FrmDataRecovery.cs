/*
 * A dialog that collects a data-recovery request and returns it to its caller as an
 * MRecoveryConfig in RecoveryConfig, with DialogResult OK. The user opens the settings panel and
 * picks a backup source, the business systems to cover, full or selective recovery, and a date
 * range. Pressing Enter runs CreateRecoveryConfig, which validates the input through
 * GetRecoverySystems and ValidateBackupSource and then builds the object. For the latest server
 * backup, the file list is fetched on a worker thread. The result is marshalled back to the UI
 * thread, which then builds the config and closes the dialog itself. The file box's Tag carries
 * the chosen source between steps, either as a path string or as a list of MBackupFile.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.UStyle;
using BRIRITOR.Common;
using BRIRITOR.UStyle.Model;
using BRIRITOR.NetLibrary;

using BRIRITOR.CysaRel.Forms;
using Res = BRIRITOR.DataManage.Properties.Resources;
using BRIRITOR.DataManage.Model;
using BRIRITOR.DataManage.Bll;
using BRIRITOR.DataManage.IBiz;
using BRIRITOR.UStyle.ControlEx;


namespace BRIRITOR.DataManage.RecoveryPanel
{
    /// <summary>
    /// 业务灾备-数据恢复
    /// </summary>
    internal class FrmDataRecovery : UBaseForm
    {
        #region  创建/初始化...
        /// <summary>
        /// 创建一个新的实例。
        /// </summary>
        public FrmDataRecovery()
        {
            // InitializeComponent creates every control and wires the event handlers below, so it
            // must run before any of them can fire.
            InitializeComponent();
        }

        /// <summary>
        /// 获取恢复配置信息（用于恢复数据魔术师）
        /// </summary>
        public MRecoveryConfig RecoveryConfig { get; private set; }
        #endregion

        #region  窗口事件...
        /// <summary>
        /// 窗口加载
        /// </summary>
        private void FrmDataRecovery_Load(object sender, EventArgs e)
        {
            if (DesignMode)
                return;
            try
            {
                // Without remote backup, the remote radio is hidden and the local radio moves into
                // its slot so no gap is left in the row.
                if (!RunConfig.MainAppConfig.SupportRemoteBackup)
                {
                    t_rdo_Remote.Visible = false;
                    t_rdo_Local.Location = t_rdo_Remote.Location;
                }
                // The hint names the main application only when several applications are
                // configured.
                if (RunConfig.AppCollection.Count > 1)
                    t_lbl_Hint.Text = string.Format(Res.H_030, RunConfig.MainAppConfig.AppTitle);

                //绑定范围下拉组
                this.BindSystemComboBox();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 配置按钮单击
        /// </summary>
        private void t_lbl_Setting_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.Height = 300;
            this.Width = 493;
            t_pl_Hint.Visible = false;
            t_pl_Setting.Visible = true;
            t_lbl_Setting.Visible = false;
        }

        /// <summary>
        /// 格式化范围对应的文本
        /// </summary>
        private string t_cmb_System_OnForamtSelectedText(string nodeText, object nodeVlaue)
        {
            try
            {
                // Node values are the TreeKey strings built in BindSystemComboBox, so only
                // business-system keys carry RunConfig.AppSplitChar.
                string valSplit = nodeVlaue?.ToString();

                //过滤组勾选的文本
                if (!valSplit.Contains(RunConfig.AppSplitChar))
                    return String.Empty;

                // Business-system nodes keep their text, while application-level group nodes
                // return empty and drop out of the shown selection.
                return nodeText;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
                return String.Empty;
            }
        }

        /// <summary>
        /// 选择恢复部分
        /// </summary>
        private void t_rdb_Part_CheckedChanged(object sender, EventArgs e)
        {
            //堵塞/可编辑 样式
            if (t_rdb_Part.Checked)
            {
                // In partial mode ButtonExc keeps the drop button usable on the read-only box, so
                // systems can be checked; otherwise the box is fully locked.
                t_cmb_System.ReadOnlyColor = ReadOnlyColors.Standard;
                t_cmb_System.ReadOnlyType = ReadOnlyTypes.ButtonExc;
            }
            else
            {
                t_cmb_System.ReadOnlyColor = ReadOnlyColors.Standard;
                t_cmb_System.ReadOnlyType = ReadOnlyTypes.Standard;
            }
        }
        #endregion

        #region  文本框BUTTON按钮事件...
        /// <summary>
        /// 选择新的备份文件变更事件
        /// </summary>
        private void t_rdo_New_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                //设置备份文件信息
                t_txt_FilePath.Text = String.Empty;
                // Tag holds either a path string or a list of MBackupFile, and
                // CreateRecoveryConfigObject reads it, so it must be reset together with the text.
                t_txt_FilePath.Tag = String.Empty;

                // The latest backup needs no file; a local or server file is picked with the
                // box's button, which only ButtonExc leaves working on the read-only box.
                if (t_rdo_New.Checked)
                    t_txt_FilePath.ReadOnlyType = ReadOnlyTypes.Standard;
                else
                    t_txt_FilePath.ReadOnlyType = ReadOnlyTypes.ButtonExc;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 选择备份文件
        /// </summary>
        private void t_txt_FilePath_EditButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Any source other than local, including the server radio, opens the remote file
                // picker.
                if (t_rdo_Local.Checked)
                    this.SelectLocalFile();
                else
                    this.SelectRemoteFile();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        #endregion

        #region  日期Radio按钮事件...
        /// <summary>
        /// 恢复方式变更
        /// </summary>
        private void t_rdb_Full_CheckedChanged(object sender, EventArgs e)
        {
            // Full recovery forces the all-dates option first, so a custom range chosen earlier
            // cannot reach CreateRecoveryConfigObject while the range panel is disabled.
            if (t_rdb_Full.Checked)
                t_rdo_AllDate.Checked = true;

            //完整恢复时，不支持选择日期
            t_pl_TimeRange.Enabled = !t_rdb_Full.Checked;
        }

        /// <summary>
        /// 自定义事件
        /// </summary>
        private void t_rdo_Custom_CheckedChanged(object sender, EventArgs e)
        {
            // The pickers are read only when the custom option is checked, so they are enabled
            // only then.
            t_dtp_StartTime.Enabled = t_rdo_Custom.Checked;
            t_dtp_EndTime.Enabled = t_rdo_Custom.Checked;
        }
        #endregion

        #region  页面按钮按钮事件...
        /// <summary>
        /// 确定按钮
        /// </summary>
        private void t_btn_Enter_Click(object sender, EventArgs e)
        {
            try
            {
                //获取参数信息
                this.RecoveryConfig = CreateRecoveryConfig();
                // A null result means either a warning was already shown or a remote query was
                // started; in the second case BeginRemoteFileQuery closes the dialog later.
                if (this.RecoveryConfig == null)
                    return;

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 关闭按钮
        /// </summary>
        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region  辅助方法...
        /// <summary>
        /// 绑定范围下拉树
        /// </summary>
        private void BindSystemComboBox()
        {
            // TreeKey is the value and TreeTitle the display text. An application row has key
            // AppType, and each of its systems has key AppType + AppSplitChar + SystemId, so
            // AppType X with SystemId 5 gives rows X and X<split>5.
            DataTable myData = new DataTable();
            myData.Columns.Add("TreeKey");
            myData.Columns.Add("TreeTitle");
            foreach (var myConfig in RunConfig.AppCollection.Values)
            {
                //添加应用项目
                myData.Rows.Add(myConfig.AppType, myConfig.AppTitle);

                //添加业务系统项目
                var mySyList = myConfig.BizSystemList;
                // Applications without business systems still get their own row, just no children.
                if (mySyList == null || mySyList.Count == 0)
                    continue;
                foreach (var mySys in mySyList)
                    myData.Rows.Add(myConfig.AppType + RunConfig.AppSplitChar + mySys.SystemId, mySys.SystemName);
            }

            //创建下拉树设置
            var myComSource = new UTreeViewSource();
            myComSource.AutoExpandAll = true;
            myComSource.AutoSort = true;
            myComSource.AutoMatchingCode = true;
            myComSource.BindSource = myData;
            myComSource.ValueMember = "TreeKey";
            myComSource.DisplayMember = "TreeTitle";

            // 
            // t_cmb_System
            // 
            t_cmb_System.ValueMember = "TreeKey";
            t_cmb_System.DisplayMember = "TreeTitle";
            t_cmb_System.AutoCheckNode = true;
            t_cmb_System.ItemHeight = 17;
            t_cmb_System.BindDropTreeStyle(myComSource);
        }

        /// <summary>
        /// 异步请求远程备份文件
        /// </summary>
        private void BeginRemoteFileQuery(Func<MRecoveryConfig> createConfigObject)
        {
            // This runs on the worker thread started in RemoteRecoveryValidate, so the blocking
            // service call does not freeze the dialog.
            var myManage = new FlowEntrance();
            var myResult = myManage.GetBackupFileList(0);

            //恢复到UI控件线程
            var myAction = new AnonymityEventHandle(() =>
            {
                //数据处理
                var myList = this.GetLastedRemoteFiles(myResult);
                // The list is built on the UI thread because createConfigObject reads control
                // state.
                if (myList.Count > 0)
                {
                    this.RecoveryConfig = createConfigObject();
                    // This overwrites the RemoteFiles that CreateRecoveryConfigObject took from
                    // Tag, which is empty for the latest-backup option.
                    this.RecoveryConfig.RemoteFiles = myList;
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    // With nothing to restore, the controls disabled by RemoteRecoveryValidate are
                    // enabled again so the user can choose another source.
                    UMessageBox.Waring(Res.H_278);
                    SetControlEnable(true);
                }
            });
            // If the form was closed while the query ran, the result is dropped and nothing more
            // happens.
            if (this.Created)
                this.Invoke(myAction);
        }

        /// <summary>
        /// 获取远程最近的备份文件
        /// </summary>
        private List<MBackupFile> GetLastedRemoteFiles(MBackupFileCollection myResult)
        {
            // Null or empty service results give an empty list, which the caller reports as no
            // backup found.
            if (myResult == null || myResult.Items == null || myResult.Items.Count == 0)
                return new List<MBackupFile>();

            var myList = new List<MBackupFile>();
            // A full package at the head of the list is enough on its own.
            if (myResult.Items[0].IsFullPackage)
                myList.Add(myResult.Items[0]);
            else
            {
                // Otherwise automatic backups are collected in the service's order up to and
                // including the first full package; manual ones are skipped. For items [auto
                // incremental, manual, auto incremental, auto full, auto incremental] the result
                // is the first, third and fourth. If no automatic full package exists, every
                // automatic item is returned.
                foreach (var item in myResult.Items)
                {
                    if (!item.IsAutoBackup)
                        continue;
                    myList.Add(item);
                    if (item.IsFullPackage)
                        break;
                }
            }
            return myList;
        }

        /// <summary>
        /// 设置控制控件操作状态
        /// </summary>
        private void SetControlEnable(bool isEnable)
        {
            // The waiting panel is shown exactly while the range, mode and source panels are
            // disabled.
            t_uc_WaiteQuery.Visible = !isEnable;
            t_pl_Range.Enabled = isEnable;
            t_pl_Mode.Enabled = isEnable;
            t_pnl_Source.Enabled = isEnable;
        }

        /// <summary>
        /// 选择本地文件
        /// </summary>
        private void SelectLocalFile()
        {
            OpenFileDialog myDialog = new OpenFileDialog();
            myDialog.Title = Res.H_009;
            myDialog.Filter = Res.H_010;
            // RestoreDirectory puts the process's current directory back after the dialog closes.
            myDialog.RestoreDirectory = true;
            myDialog.InitialDirectory = RunConfig.MainAppConfig.GetLocalSaveDirectory();

            if (myDialog.ShowDialog() != DialogResult.OK)
                return;
            t_txt_FilePath.Text = myDialog.FileName;
            // For a local file the Tag is the same path string, read later as BackupFilePath and
            // MessageId.
            t_txt_FilePath.Tag = myDialog.FileName;
        }

        /// <summary>
        /// 选择远程文件
        /// </summary>
        private void SelectRemoteFile()
        {
            FrmRemoteFile frmRemote = new FrmRemoteFile();
            frmRemote.ShowDialog();

            if (frmRemote.DialogResult != DialogResult.OK)
                return;
            // Text shows the first selected record, while Tag keeps the whole selection for
            // RemoteFiles.
            t_txt_FilePath.Text = frmRemote.SelectedRecords[0].FileName;
            t_txt_FilePath.Tag = frmRemote.SelectedRecords;
        }

        /// <summary>
        /// 创建恢复数据库配置对象
        /// </summary>
        private MRecoveryConfig CreateRecoveryConfig()
        {
            //获取数据系统
            List<string> mySystemIds = null;
            string mySystemName = String.Empty;
            if (t_rdb_Part.Checked)
            {
                // A null list means GetRecoverySystems has already warned about an empty
                // selection.
                mySystemIds = GetRecoverySystems(out mySystemName);
                if (mySystemIds == null)
                    return null;
            }

            //验证备份日期
            if (t_rdo_Custom.Checked)
            {
                // The pickers start with this empty mask text, so an unchanged picker still shows
                // it.
                if (t_dtp_StartTime.Text == "  :  :" || t_dtp_EndTime.Text == "  :  :")
                {
                    UMessageBox.Waring(Res.H_034);
                    return null;
                }
                // An equal start and end passes; only a start after the end is rejected.
                if (t_dtp_StartTime.Value > t_dtp_EndTime.Value)
                {
                    UMessageBox.Waring(Res.H_035);
                    return null;
                }
            }

            //备份类型
            var myDataType = this.GetBackupDataType();

            //验证备份路径
            var myResult = this.ValidateBackupSource(myDataType, () => { return CreateRecoveryConfigObject(myDataType, mySystemIds, mySystemName); });
            if (!myResult)
                return null;

            // This must come after validation: for automatic backups ValidateBackupSource stores
            // the chosen file path in Tag, and that is what this call reads.
            return CreateRecoveryConfigObject(myDataType, mySystemIds, mySystemName);
        }

        /// <summary>
        /// 创建恢复数据库配置对象
        /// </summary>
        private MRecoveryConfig CreateRecoveryConfigObject(BackupDataTypes myDataType, List<string> mySystemIds, string mySystemName)
        {
            var myModel = new MRecoveryConfig();
            myModel.IsFullRecovery = t_rdb_Full.Checked;
            myModel.IsAllSystem = t_rdb_All.Checked;
            myModel.BizSystemIds = mySystemIds;
            myModel.RangeDescrible = mySystemName;
            myModel.DataType = myDataType;
            // When Tag holds a list, as cast yields null here instead of throwing.
            myModel.BackupFilePath = t_txt_FilePath.Tag as string;
            // Automatic and local sources carry the path string in MessageId; the remote-style
            // sources, Remote and Setting, carry the file list in RemoteFiles.
            if (myDataType == BackupDataTypes.AutoBackup || myDataType == BackupDataTypes.Local)
                myModel.MessageId = t_txt_FilePath.Tag as string;
            else
                myModel.RemoteFiles = t_txt_FilePath.Tag as List<MBackupFile>;

            //备份日期范围
            if (t_rdo_AllDate.Checked)
            {
                // The all-dates range leaves StartTime and EndTime unset.
                myModel.DateRange = DateRanges.All;
            }
            else if (t_rdo_OneMonth.Checked)
            {
                myModel.DateRange = DateRanges.Month;
                // The relative ranges end at the moment of building. AddMonths clamps the day to
                // the target month's length, so a start taken from a month's last day lands on the
                // shorter month's last day.
                myModel.StartTime = DateTime.Now.AddMonths(-1);
                myModel.EndTime = DateTime.Now;
            }
            else if (t_rdo_ThreeMonth.Checked)
            {
                myModel.DateRange = DateRanges.ThreeMonth;
                myModel.StartTime = DateTime.Now.AddMonths(-3);
                myModel.EndTime = DateTime.Now;
            }
            else if (t_rdo_OneYear.Checked)
            {
                myModel.DateRange = DateRanges.OneYear;
                myModel.StartTime = DateTime.Now.AddYears(-1);
                myModel.EndTime = DateTime.Now;
            }
            else
            {
                myModel.DateRange = DateRanges.Custom;
                // CreateRecoveryConfig has already checked that these values are filled in and in
                // order.
                myModel.StartTime = t_dtp_StartTime.Value;
                myModel.EndTime = t_dtp_EndTime.Value;
            }
            return myModel;
        }

        /// <summary>
        /// 验证备份源
        /// </summary>
        private bool ValidateBackupSource(BackupDataTypes myType, Func<MRecoveryConfig> createConfigObject)
        {
            // File-based sources only need a chosen file; the path itself is not checked here.
            if (myType == BackupDataTypes.Setting || myType == BackupDataTypes.Local)
            {
                if (String.IsNullOrEmpty(t_txt_FilePath.Text))
                {
                    UMessageBox.Waring(Res.H_269);
                    return false;
                }
            }
            else if (myType == BackupDataTypes.AutoBackup)
            {
                // The first automatic backup path becomes the source and goes into Tag for
                // CreateRecoveryConfigObject.
                var myBackupPaths = FileManage.Instance.GetAutoBackupFiles(false);
                if (myBackupPaths == null || myBackupPaths.Length == 0)
                {
                    UMessageBox.Waring(Res.H_270);
                    return false;
                }
                t_txt_FilePath.Tag = myBackupPaths[0];
            }
            else if (myType == BackupDataTypes.Remote)
            {
                // False stops the caller from closing now; the asynchronous query closes the
                // dialog or re-enables it when it completes.
                RemoteRecoveryValidate(createConfigObject);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 请求远程备份文件
        /// </summary>
        private void RemoteRecoveryValidate(Func<MRecoveryConfig> createConfigObject)
        {
            //屏蔽界面操作
            this.SetControlEnable(false);

            AnonymityEventHandle myAction = () =>
            {
                try
                {
                    this.BeginRemoteFileQuery(createConfigObject);
                }
                catch (Exception ex)
                {
                    // Control.Invoke rethrows on the calling thread, so failures in the UI-side
                    // handling of BeginRemoteFileQuery also land here. They are reported back on
                    // the UI thread.
                    var myAction1 = new AnonymityEventHandle(() =>
                    {
                        this.SetControlEnable(true);
                        UMessageBox.Exception(ex);
                    });
                    if (this.Created)
                        this.Invoke(myAction1);
                }
            };
            // BeginInvoke on the delegate runs the query on a thread-pool thread, and no callback
            // is needed because the results are marshalled back through Invoke.
            myAction.BeginInvoke(null, null);
        }

        /// <summary>
        /// 获取备份类别
        /// </summary>
        private BackupDataTypes GetBackupDataType()
        {
            // The initial value is always replaced. The latest-backup option maps to Remote or
            // AutoBackup depending on remote support, local maps to Local, and the server-file
            // radio maps to Setting.
            BackupDataTypes dataType = BackupDataTypes.AutoBackup;
            if (t_rdo_New.Checked)
                dataType = RunConfig.MainAppConfig.SupportRemoteBackup ? BackupDataTypes.Remote : BackupDataTypes.AutoBackup;
            else if (t_rdo_Local.Checked)
                dataType = BackupDataTypes.Local;
            else
                dataType = BackupDataTypes.Setting;
            return dataType;
        }

        /// <summary>
        /// 获取恢复系统
        /// </summary>
        private List<string> GetRecoverySystems(out string mySystemName)
        {
            mySystemName = String.Empty;

            // The value is the list of the checked nodes' values; anything that is not a
            // List<object>, such as null, counts as no selection.
            List<object> values = t_cmb_System.SelectedValue as List<object>;
            if (values == null)
            {
                UMessageBox.Waring(Res.H_012);
                return null;
            }

            //提取数据
            List<string> systems = new List<string>();
            // An empty list is not null, so it is returned as is with each entry converted through
            // ToString.
            foreach (object val in values)
                systems.Add(val.ToString());

            //格式化名称
            mySystemName = t_cmb_System.SelectedText;
            return systems;
        }
        #endregion

        #region  窗体设计器生成的代码...
        /// <summary>
        /// Holds the controls created with it so that Dispose can release them together.
        /// </summary>
        private IContainer components = null;
        private ULabel uLabel2;
        private UPanel t_pl_Mode;
        private URadioButton t_rdb_Intelligence;
        private URadioButton t_rdb_Full;
        private ULabel t_lbl_Mode;
        private URadioButton t_rdb_Part;
        private URadioButton t_rdb_All;
        private ULabel t_lbl_Range;
        private UButton t_btn_Enter;
        private UButton t_btn_Cancel;
        private LinkLabel t_lbl_Setting;
        /// <summary>
        /// Hidden until the settings link is clicked; the form then grows to fit it.
        /// </summary>
        private UPanel t_pl_Setting;
        private ULabel t_lbl_Hint;
        private UPanel t_pl_Hint;
        private ULabel uLabel5;
        private UPanel t_pl_Range;
        private ULabel t_lbl_RequestId;
        /// <summary>
        /// Shown by SetControlEnable while the remote file list is being fetched.
        /// </summary>
        private UProgressPanel t_uc_WaiteQuery;
        private UPanel t_pnl_Source;
        private URadioButton t_rdo_New;
        private URadioButton t_rdo_Local;
        private URadioButton t_rdo_Remote;
        /// <summary>
        /// Read-only path box whose Tag carries the chosen backup source between the pickers and
        /// CreateRecoveryConfigObject.
        /// </summary>
        private UButtonEdit t_txt_FilePath;
        /// <summary>
        /// Multi-select tree of applications and their business systems, filled by
        /// BindSystemComboBox.
        /// </summary>
        private UComboBoxTree t_cmb_System;
        private ULabel t_lbl_Path;
        private ULabel t_lbl_TimeRange;
        private UPanel t_pl_TimeRange;
        /// <summary>
        /// Starts disabled with the empty mask text; only the custom date option enables it.
        /// </summary>
        private UDateTimePicker t_dtp_EndTime;
        private ULabel uLabel3;
        private UDateTimePicker t_dtp_StartTime;
        private URadioButton t_rdo_OneMonth;
        private URadioButton t_rdo_ThreeMonth;
        private URadioButton t_rdo_OneYear;
        private URadioButton t_rdo_Custom;
        private URadioButton t_rdo_AllDate;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on explicit disposal, not during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            TextDisplayFormat textDisplayFormat1 = new TextDisplayFormat();
            TextSearchFormat textSearchFormat1 = new TextSearchFormat();
            CustomSearch customSearch1 = new CustomSearch();
            this.uLabel2 = new ULabel(this.components);
            this.t_pl_Mode = new UPanel(this.components);
            this.t_rdb_Intelligence = new URadioButton(this.components);
            this.t_rdb_Full = new URadioButton(this.components);
            this.t_lbl_Mode = new ULabel(this.components);
            this.t_rdb_Part = new URadioButton(this.components);
            this.t_rdb_All = new URadioButton(this.components);
            this.t_lbl_Range = new ULabel(this.components);
            this.t_btn_Enter = new UButton(this.components);
            this.t_btn_Cancel = new UButton(this.components);
            this.t_lbl_Setting = new LinkLabel();
            this.t_pl_Setting = new UPanel(this.components);
            this.t_pl_TimeRange = new UPanel(this.components);
            this.t_rdo_AllDate = new URadioButton(this.components);
            this.t_rdo_OneYear = new URadioButton(this.components);
            this.t_rdo_Custom = new URadioButton(this.components);
            this.t_dtp_EndTime = new UDateTimePicker(this.components);
            this.t_rdo_ThreeMonth = new URadioButton(this.components);
            this.uLabel3 = new ULabel(this.components);
            this.t_dtp_StartTime = new UDateTimePicker(this.components);
            this.t_rdo_OneMonth = new URadioButton(this.components);
            this.t_lbl_TimeRange = new ULabel(this.components);
            this.t_lbl_Path = new ULabel(this.components);
            this.t_pnl_Source = new UPanel(this.components);
            this.t_txt_FilePath = new UButtonEdit(this.components);
            this.t_rdo_Remote = new URadioButton(this.components);
            this.t_rdo_Local = new URadioButton(this.components);
            this.t_rdo_New = new URadioButton(this.components);
            this.t_pl_Range = new UPanel(this.components);
            this.t_cmb_System = new UComboBoxTree(this.components);
            this.t_lbl_Hint = new ULabel(this.components);
            this.t_pl_Hint = new UPanel(this.components);
            this.t_lbl_RequestId = new ULabel(this.components);
            this.uLabel5 = new ULabel(this.components);
            this.t_uc_WaiteQuery = new UProgressPanel();
            this.t_pl_Mode.SuspendLayout();
            this.t_pl_Setting.SuspendLayout();
            this.t_pl_TimeRange.SuspendLayout();
            this.t_pnl_Source.SuspendLayout();
            this.t_pl_Range.SuspendLayout();
            this.t_pl_Hint.SuspendLayout();
            this.SuspendLayout();
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = Color.Transparent;
            this.uLabel2.Location = new Point(22, 12);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new Size(53, 12);
            this.uLabel2.TabIndex = 4;
            this.uLabel2.Text = "";
            // 
            // t_pl_Mode
            // 
            this.t_pl_Mode.Controls.Add(this.t_rdb_Intelligence);
            this.t_pl_Mode.Controls.Add(this.t_rdb_Full);
            this.t_pl_Mode.Location = new Point(78, 115);
            this.t_pl_Mode.Name = "t_pl_Mode";
            this.t_pl_Mode.Size = new Size(394, 45);
            this.t_pl_Mode.TabIndex = 7;
            // 
            // t_rdb_Intelligence
            // 
            this.t_rdb_Intelligence.AutoSize = true;
            this.t_rdb_Intelligence.BackColor = Color.Transparent;
            this.t_rdb_Intelligence.Location = new Point(3, 25);
            this.t_rdb_Intelligence.Name = "t_rdb_Intelligence";
            this.t_rdb_Intelligence.Size = new Size(263, 16);
            this.t_rdb_Intelligence.TabIndex = 3;
            this.t_rdb_Intelligence.Text = "";
            this.t_rdb_Intelligence.UseVisualStyleBackColor = false;
            // 
            // t_rdb_Full
            // 
            this.t_rdb_Full.AutoSize = true;
            this.t_rdb_Full.BackColor = Color.Transparent;
            this.t_rdb_Full.Checked = true;
            this.t_rdb_Full.Location = new Point(3, 3);
            this.t_rdb_Full.Name = "t_rdb_Full";
            this.t_rdb_Full.Size = new Size(155, 16);
            this.t_rdb_Full.TabIndex = 2;
            this.t_rdb_Full.TabStop = true;
            this.t_rdb_Full.Text = "";
            this.t_rdb_Full.UseVisualStyleBackColor = false;
            this.t_rdb_Full.CheckedChanged += new EventHandler(this.t_rdb_Full_CheckedChanged);
            // 
            // t_lbl_Mode
            // 
            this.t_lbl_Mode.AutoSize = true;
            this.t_lbl_Mode.BackColor = Color.Transparent;
            this.t_lbl_Mode.Location = new Point(22, 120);
            this.t_lbl_Mode.Name = "t_lbl_Mode";
            this.t_lbl_Mode.Size = new Size(53, 12);
            this.t_lbl_Mode.TabIndex = 10;
            this.t_lbl_Mode.Text = "";
            // 
            // t_rdb_Part
            // 
            this.t_rdb_Part.AutoSize = true;
            this.t_rdb_Part.BackColor = Color.Transparent;
            this.t_rdb_Part.Location = new Point(3, 25);
            this.t_rdb_Part.Name = "t_rdb_Part";
            this.t_rdb_Part.Size = new Size(71, 16);
            this.t_rdb_Part.TabIndex = 3;
            this.t_rdb_Part.Text = "";
            this.t_rdb_Part.UseVisualStyleBackColor = false;
            this.t_rdb_Part.CheckedChanged += new EventHandler(this.t_rdb_Part_CheckedChanged);
            // 
            // t_rdb_All
            // 
            this.t_rdb_All.AutoSize = true;
            this.t_rdb_All.BackColor = Color.Transparent;
            this.t_rdb_All.Checked = true;
            this.t_rdb_All.Location = new Point(3, 3);
            this.t_rdb_All.Name = "t_rdb_All";
            this.t_rdb_All.Size = new Size(71, 16);
            this.t_rdb_All.TabIndex = 1;
            this.t_rdb_All.TabStop = true;
            this.t_rdb_All.Text = "";
            this.t_rdb_All.UseVisualStyleBackColor = false;
            // 
            // t_lbl_Range
            // 
            this.t_lbl_Range.AutoSize = true;
            this.t_lbl_Range.BackColor = Color.Transparent;
            this.t_lbl_Range.Location = new Point(22, 70);
            this.t_lbl_Range.Name = "t_lbl_Range";
            this.t_lbl_Range.Size = new Size(53, 12);
            this.t_lbl_Range.TabIndex = 6;
            this.t_lbl_Range.Text = "";
            // 
            // t_btn_Enter
            // 
            this.t_btn_Enter.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.t_btn_Enter.BackColor = Color.Transparent;
            this.t_btn_Enter.ImageOffset = new Point(0, 0);
            this.t_btn_Enter.Location = new Point(264, 126);
            this.t_btn_Enter.Name = "t_btn_Enter";
            this.t_btn_Enter.Size = new Size(65, 23);
            this.t_btn_Enter.TabIndex = 10;
            this.t_btn_Enter.Text = "";
            this.t_btn_Enter.UseVisualStyleBackColor = false;
            this.t_btn_Enter.Click += new EventHandler(this.t_btn_Enter_Click);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.t_btn_Cancel.BackColor = Color.Transparent;
            this.t_btn_Cancel.DialogResult = DialogResult.Cancel;
            this.t_btn_Cancel.ImageOffset = new Point(0, 0);
            this.t_btn_Cancel.Location = new Point(335, 126);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new Size(65, 23);
            this.t_btn_Cancel.TabIndex = 12;
            this.t_btn_Cancel.Text = "";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new EventHandler(this.t_btn_Cancel_Click);
            // 
            // t_lbl_Setting
            // 
            this.t_lbl_Setting.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.t_lbl_Setting.AutoSize = true;
            this.t_lbl_Setting.Location = new Point(19, 137);
            this.t_lbl_Setting.Name = "t_lbl_Setting";
            this.t_lbl_Setting.Size = new Size(53, 12);
            this.t_lbl_Setting.TabIndex = 8;
            this.t_lbl_Setting.TabStop = true;
            this.t_lbl_Setting.Text = "";
            this.t_lbl_Setting.LinkClicked += new LinkLabelLinkClickedEventHandler(this.t_lbl_Setting_LinkClicked);
            // 
            // t_pl_Setting
            // 
            this.t_pl_Setting.Controls.Add(this.t_pl_TimeRange);
            this.t_pl_Setting.Controls.Add(this.t_lbl_TimeRange);
            this.t_pl_Setting.Controls.Add(this.t_lbl_Path);
            this.t_pl_Setting.Controls.Add(this.t_pnl_Source);
            this.t_pl_Setting.Controls.Add(this.t_pl_Range);
            this.t_pl_Setting.Controls.Add(this.t_pl_Mode);
            this.t_pl_Setting.Controls.Add(this.t_lbl_Mode);
            this.t_pl_Setting.Controls.Add(this.t_lbl_Range);
            this.t_pl_Setting.Controls.Add(this.uLabel2);
            this.t_pl_Setting.Location = new Point(8, 41);
            this.t_pl_Setting.Name = "t_pl_Setting";
            this.t_pl_Setting.Size = new Size(479, 218);
            this.t_pl_Setting.TabIndex = 6;
            this.t_pl_Setting.Visible = false;
            // 
            // t_pl_TimeRange
            // 
            this.t_pl_TimeRange.Controls.Add(this.t_rdo_AllDate);
            this.t_pl_TimeRange.Controls.Add(this.t_rdo_OneYear);
            this.t_pl_TimeRange.Controls.Add(this.t_rdo_Custom);
            this.t_pl_TimeRange.Controls.Add(this.t_dtp_EndTime);
            this.t_pl_TimeRange.Controls.Add(this.t_rdo_ThreeMonth);
            this.t_pl_TimeRange.Controls.Add(this.uLabel3);
            this.t_pl_TimeRange.Controls.Add(this.t_dtp_StartTime);
            this.t_pl_TimeRange.Controls.Add(this.t_rdo_OneMonth);
            this.t_pl_TimeRange.Enabled = false;
            this.t_pl_TimeRange.Location = new Point(78, 166);
            this.t_pl_TimeRange.Name = "t_pl_TimeRange";
            this.t_pl_TimeRange.Size = new Size(394, 46);
            this.t_pl_TimeRange.TabIndex = 19;
            // 
            // t_rdo_AllDate
            // 
            this.t_rdo_AllDate.AutoSize = true;
            this.t_rdo_AllDate.BackColor = Color.Transparent;
            this.t_rdo_AllDate.Checked = true;
            this.t_rdo_AllDate.Location = new Point(3, 3);
            this.t_rdo_AllDate.Name = "t_rdo_AllDate";
            this.t_rdo_AllDate.Size = new Size(47, 16);
            this.t_rdo_AllDate.TabIndex = 14;
            this.t_rdo_AllDate.TabStop = true;
            this.t_rdo_AllDate.Text = "";
            this.t_rdo_AllDate.UseVisualStyleBackColor = false;
            // 
            // t_rdo_OneYear
            // 
            this.t_rdo_OneYear.AutoSize = true;
            this.t_rdo_OneYear.BackColor = Color.Transparent;
            this.t_rdo_OneYear.Location = new Point(306, 3);
            this.t_rdo_OneYear.Name = "t_rdo_OneYear";
            this.t_rdo_OneYear.Size = new Size(71, 16);
            this.t_rdo_OneYear.TabIndex = 11;
            this.t_rdo_OneYear.Text = "";
            this.t_rdo_OneYear.UseVisualStyleBackColor = false;
            // 
            // t_rdo_Custom
            // 
            this.t_rdo_Custom.AutoSize = true;
            this.t_rdo_Custom.BackColor = Color.Transparent;
            this.t_rdo_Custom.Location = new Point(3, 25);
            this.t_rdo_Custom.Name = "t_rdo_Custom";
            this.t_rdo_Custom.Size = new Size(59, 16);
            this.t_rdo_Custom.TabIndex = 12;
            this.t_rdo_Custom.Text = "";
            this.t_rdo_Custom.UseVisualStyleBackColor = false;
            this.t_rdo_Custom.CheckedChanged += new EventHandler(this.t_rdo_Custom_CheckedChanged);
            // 
            // t_dtp_EndTime
            // 
            this.t_dtp_EndTime.BackColor = Color.White;
            this.t_dtp_EndTime.DropDownStyle = ComboBoxStyle.Simple;
            this.t_dtp_EndTime.Enabled = false;
            this.t_dtp_EndTime.FormattingEnabled = true;
            this.t_dtp_EndTime.Location = new Point(245, 23);
            this.t_dtp_EndTime.MaxLength = 32767;
            this.t_dtp_EndTime.Name = "t_dtp_EndTime";
            this.t_dtp_EndTime.Size = new Size(141, 20);
            this.t_dtp_EndTime.TabIndex = 7;
            this.t_dtp_EndTime.Text = "  :  :";
            this.t_dtp_EndTime.TextDisplayFormat = null;
            this.t_dtp_EndTime.TextSearchFormat = null;
            this.t_dtp_EndTime.ValidateRecord = false;
            this.t_dtp_EndTime.Value = new DateTime(0L);
            // 
            // t_rdo_ThreeMonth
            // 
            this.t_rdo_ThreeMonth.AutoSize = true;
            this.t_rdo_ThreeMonth.BackColor = Color.Transparent;
            this.t_rdo_ThreeMonth.Location = new Point(193, 3);
            this.t_rdo_ThreeMonth.Name = "t_rdo_ThreeMonth";
            this.t_rdo_ThreeMonth.Size = new Size(83, 16);
            this.t_rdo_ThreeMonth.TabIndex = 10;
            this.t_rdo_ThreeMonth.Text = "";
            this.t_rdo_ThreeMonth.UseVisualStyleBackColor = false;
            // 
            // uLabel3
            // 
            this.uLabel3.AutoSize = true;
            this.uLabel3.BackColor = Color.Transparent;
            this.uLabel3.Location = new Point(222, 27);
            this.uLabel3.Name = "uLabel3";
            this.uLabel3.Size = new Size(17, 12);
            this.uLabel3.TabIndex = 6;
            this.uLabel3.Text = "";
            // 
            // t_dtp_StartTime
            // 
            this.t_dtp_StartTime.BackColor = Color.White;
            this.t_dtp_StartTime.DropDownStyle = ComboBoxStyle.Simple;
            this.t_dtp_StartTime.Enabled = false;
            this.t_dtp_StartTime.FormattingEnabled = true;
            this.t_dtp_StartTime.Location = new Point(80, 23);
            this.t_dtp_StartTime.MaxLength = 32767;
            this.t_dtp_StartTime.Name = "t_dtp_StartTime";
            this.t_dtp_StartTime.Size = new Size(136, 20);
            this.t_dtp_StartTime.TabIndex = 5;
            this.t_dtp_StartTime.Text = "  :  :";
            this.t_dtp_StartTime.TextDisplayFormat = null;
            this.t_dtp_StartTime.TextSearchFormat = null;
            this.t_dtp_StartTime.ValidateRecord = false;
            this.t_dtp_StartTime.Value = new DateTime(0L);
            // 
            // t_rdo_OneMonth
            // 
            this.t_rdo_OneMonth.AutoSize = true;
            this.t_rdo_OneMonth.BackColor = Color.Transparent;
            this.t_rdo_OneMonth.Location = new Point(80, 3);
            this.t_rdo_OneMonth.Name = "t_rdo_OneMonth";
            this.t_rdo_OneMonth.Size = new Size(83, 16);
            this.t_rdo_OneMonth.TabIndex = 9;
            this.t_rdo_OneMonth.Text = "";
            this.t_rdo_OneMonth.UseVisualStyleBackColor = false;
            // 
            // t_lbl_TimeRange
            // 
            this.t_lbl_TimeRange.AutoSize = true;
            this.t_lbl_TimeRange.BackColor = Color.Transparent;
            this.t_lbl_TimeRange.Location = new Point(22, 172);
            this.t_lbl_TimeRange.Name = "t_lbl_TimeRange";
            this.t_lbl_TimeRange.Size = new Size(53, 12);
            this.t_lbl_TimeRange.TabIndex = 18;
            this.t_lbl_TimeRange.Text = "";
            // 
            // t_lbl_Path
            // 
            this.t_lbl_Path.AutoSize = true;
            this.t_lbl_Path.BackColor = Color.Transparent;
            this.t_lbl_Path.Location = new Point(22, 39);
            this.t_lbl_Path.Name = "t_lbl_Path";
            this.t_lbl_Path.Size = new Size(53, 12);
            this.t_lbl_Path.TabIndex = 17;
            this.t_lbl_Path.Text = "";
            // 
            // t_pnl_Source
            // 
            this.t_pnl_Source.Controls.Add(this.t_txt_FilePath);
            this.t_pnl_Source.Controls.Add(this.t_rdo_Remote);
            this.t_pnl_Source.Controls.Add(this.t_rdo_Local);
            this.t_pnl_Source.Controls.Add(this.t_rdo_New);
            this.t_pnl_Source.Location = new Point(78, 7);
            this.t_pnl_Source.Name = "t_pnl_Source";
            this.t_pnl_Source.Size = new Size(394, 52);
            this.t_pnl_Source.TabIndex = 16;
            // 
            // t_txt_FilePath
            // 
            this.t_txt_FilePath.AutoHideButton = false;
            this.t_txt_FilePath.BackColor = Color.FromArgb(240, 240, 240);
            this.t_txt_FilePath.ExtendControl = null;
            this.t_txt_FilePath.ExtendSource = null;
            this.t_txt_FilePath.FormattingEnabled = true;
            this.t_txt_FilePath.IsSyncReadOnly = true;
            this.t_txt_FilePath.Location = new Point(5, 28);
            this.t_txt_FilePath.MaxLength = 32767;
            this.t_txt_FilePath.Name = "t_txt_FilePath";
            this.t_txt_FilePath.ReadOnly = true;
            this.t_txt_FilePath.Size = new Size(381, 20);
            this.t_txt_FilePath.TabIndex = 19;
            this.t_txt_FilePath.TextDisplayFormat = null;
            this.t_txt_FilePath.TextSearchFormat = null;
            this.t_txt_FilePath.ValidateRecord = false;
            this.t_txt_FilePath.EditButtonClick += new EventHandler(this.t_txt_FilePath_EditButtonClick);
            // 
            // t_rdo_Remote
            // 
            this.t_rdo_Remote.AutoSize = true;
            this.t_rdo_Remote.BackColor = Color.Transparent;
            this.t_rdo_Remote.Location = new Point(110, 3);
            this.t_rdo_Remote.Name = "t_rdo_Remote";
            this.t_rdo_Remote.Size = new Size(71, 16);
            this.t_rdo_Remote.TabIndex = 18;
            this.t_rdo_Remote.Text = "";
            this.t_rdo_Remote.UseVisualStyleBackColor = false;
            // 
            // t_rdo_Local
            // 
            this.t_rdo_Local.AutoSize = true;
            this.t_rdo_Local.BackColor = Color.Transparent;
            this.t_rdo_Local.Location = new Point(218, 3);
            this.t_rdo_Local.Name = "t_rdo_Local";
            this.t_rdo_Local.Size = new Size(71, 16);
            this.t_rdo_Local.TabIndex = 17;
            this.t_rdo_Local.Text = "";
            this.t_rdo_Local.UseVisualStyleBackColor = false;
            // 
            // t_rdo_New
            // 
            this.t_rdo_New.AutoSize = true;
            this.t_rdo_New.BackColor = Color.Transparent;
            this.t_rdo_New.Checked = true;
            this.t_rdo_New.Location = new Point(3, 3);
            this.t_rdo_New.Name = "t_rdo_New";
            this.t_rdo_New.Size = new Size(71, 16);
            this.t_rdo_New.TabIndex = 16;
            this.t_rdo_New.TabStop = true;
            this.t_rdo_New.Text = "";
            this.t_rdo_New.UseVisualStyleBackColor = false;
            this.t_rdo_New.CheckedChanged += new EventHandler(this.t_rdo_New_CheckedChanged);
            // 
            // t_pl_Range
            // 
            this.t_pl_Range.Controls.Add(this.t_cmb_System);
            this.t_pl_Range.Controls.Add(this.t_rdb_All);
            this.t_pl_Range.Controls.Add(this.t_rdb_Part);
            this.t_pl_Range.Location = new Point(78, 65);
            this.t_pl_Range.Name = "t_pl_Range";
            this.t_pl_Range.Size = new Size(394, 44);
            this.t_pl_Range.TabIndex = 15;
            // 
            // t_cmb_System
            // 
            this.t_cmb_System.AutoHideButton = false;
            this.t_cmb_System.BackColor = Color.FromArgb(240, 240, 240);
            this.t_cmb_System.DisplayMember = null;
            this.t_cmb_System.DropMenuSetType = DropMenuSetTypes.Both;
            this.t_cmb_System.ExContainerLocation = ExContainerLocations.Bottom;
            this.t_cmb_System.ExtendContainer = null;
            this.t_cmb_System.FormattingEnabled = true;
            this.t_cmb_System.Location = new Point(80, 23);
            this.t_cmb_System.MaxLength = 32767;
            this.t_cmb_System.MinimumMenuWidth = 300;
            this.t_cmb_System.MultiSelect = true;
            this.t_cmb_System.Name = "t_cmb_System";
            this.t_cmb_System.ReadOnly = true;
            this.t_cmb_System.Size = new Size(306, 20);
            this.t_cmb_System.TabIndex = 14;
            textDisplayFormat1.EndChar = ' ';
            textDisplayFormat1.FormatString = null;
            textDisplayFormat1.StartChar = ' ';
            this.t_cmb_System.TextDisplayFormat = textDisplayFormat1;
            customSearch1.IncludeSearchFields = null;
            customSearch1.LeftIncludeSearchFields = null;
            textSearchFormat1.CustomSearchMode = customSearch1;
            textSearchFormat1.SearchFields = null;
            textSearchFormat1.TextSearchMode = TextSearchModes.Include;
            this.t_cmb_System.TextSearchFormat = textSearchFormat1;
            this.t_cmb_System.ValueMember = null;
            this.t_cmb_System.OnForamtSelectedText += new ForamtSelectedTextEventHandler(this.t_cmb_System_OnForamtSelectedText);
            // 
            // t_lbl_Hint
            // 
            this.t_lbl_Hint.AutoSize = true;
            this.t_lbl_Hint.BackColor = Color.Transparent;
            this.t_lbl_Hint.Location = new Point(98, 27);
            this.t_lbl_Hint.Name = "t_lbl_Hint";
            this.t_lbl_Hint.Size = new Size(185, 12);
            this.t_lbl_Hint.TabIndex = 7;
            this.t_lbl_Hint.Text = "";
            // 
            // t_pl_Hint
            // 
            this.t_pl_Hint.Controls.Add(this.t_lbl_RequestId);
            this.t_pl_Hint.Controls.Add(this.uLabel5);
            this.t_pl_Hint.Controls.Add(this.t_lbl_Hint);
            this.t_pl_Hint.Location = new Point(9, 41);
            this.t_pl_Hint.Name = "t_pl_Hint";
            this.t_pl_Hint.Size = new Size(391, 79);
            this.t_pl_Hint.TabIndex = 8;
            // 
            // t_lbl_RequestId
            // 
            this.t_lbl_RequestId.AutoSize = true;
            this.t_lbl_RequestId.BackColor = Color.Transparent;
            this.t_lbl_RequestId.Location = new Point(122, 52);
            this.t_lbl_RequestId.Name = "t_lbl_RequestId";
            this.t_lbl_RequestId.Size = new Size(53, 12);
            this.t_lbl_RequestId.TabIndex = 9;
            this.t_lbl_RequestId.Text = "";
            this.t_lbl_RequestId.Visible = false;
            // 
            // uLabel5
            // 
            this.uLabel5.BackColor = Color.Transparent;
            this.uLabel5.Image = Res.Success;
            this.uLabel5.Location = new Point(30, 17);
            this.uLabel5.Name = "uLabel5";
            this.uLabel5.Size = new Size(62, 37);
            this.uLabel5.TabIndex = 8;
            // 
            // t_uc_WaiteQuery
            // 
            this.t_uc_WaiteQuery.BackColor = Color.White;
            this.t_uc_WaiteQuery.BorderStyle = BorderStyle.FixedSingle;
            this.t_uc_WaiteQuery.Description = "";
            this.t_uc_WaiteQuery.DescriptionFont = new Font("", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.t_uc_WaiteQuery.IsDisableParentControl = true;
            this.t_uc_WaiteQuery.Location = new Point(21, 59);
            this.t_uc_WaiteQuery.MaximumSize = new Size(600, 86);
            this.t_uc_WaiteQuery.MinimumSize = new Size(260, 64);
            this.t_uc_WaiteQuery.Name = "t_uc_WaiteQuery";
            this.t_uc_WaiteQuery.Size = new Size(320, 64);
            this.t_uc_WaiteQuery.TabIndex = 13;
            this.t_uc_WaiteQuery.Title = "";
            this.t_uc_WaiteQuery.TitleFont = new Font("", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.t_uc_WaiteQuery.Visible = false;
            // 
            // FrmDataRecovery
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.t_btn_Cancel;
            this.ClientSize = new Size(420, 160);
            this.Controls.Add(this.t_pl_Setting);
            this.Controls.Add(this.t_lbl_Setting);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_Enter);
            this.Controls.Add(this.t_pl_Hint);
            this.Controls.Add(this.t_uc_WaiteQuery);
            this.Name = "FrmDataRecovery";
            this.Text = "";
            this.Load += new EventHandler(this.FrmDataRecovery_Load);
            this.t_pl_Mode.ResumeLayout(false);
            this.t_pl_Mode.PerformLayout();
            this.t_pl_Setting.ResumeLayout(false);
            this.t_pl_Setting.PerformLayout();
            this.t_pl_TimeRange.ResumeLayout(false);
            this.t_pl_TimeRange.PerformLayout();
            this.t_pnl_Source.ResumeLayout(false);
            this.t_pnl_Source.PerformLayout();
            this.t_pl_Range.ResumeLayout(false);
            this.t_pl_Range.PerformLayout();
            this.t_pl_Hint.ResumeLayout(false);
            this.t_pl_Hint.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
