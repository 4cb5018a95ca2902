/*
 * Dialog that collects data-backup settings and returns them to its caller as an MBackupConfig. On
 * load it fills the hint text, shows the remote-backup check box only when the main app supports
 * it, and binds the date-range and application drop-downs. The advanced-settings link enlarges the
 * form and swaps the hint panel for the settings panel. Confirming builds and validates the config
 * from the controls. On success it stores the config in BackupConfig and closes with
 * DialogResult.OK; on a validation failure it shows a warning and the dialog stays open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.DataManage.Bll;
using BRIRITOR.DataManage.Model;
using BRIRITOR.DataManage.Properties;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.UStyle.Model;


namespace BRIRITOR.DataManage.BackupPanel
{
    /// <summary>
    /// 备份模式配置窗口
    /// </summary>
    internal class FrmDataBackup : UBaseForm
    {
        /// <summary> 
        /// 构造函数
        /// </summary>
        public FrmDataBackup()
        {
            InitializeComponent();
        }

        #region 属性

        /// <summary>
        /// 获取或设置备份配置
        /// </summary>
        public MBackupConfig BackupConfig { get; private set; }

        #endregion

        #region 事件

        /// <summary>
        /// 窗口加载
        /// </summary>
        private void FrmDataBackup_Load(object sender, EventArgs e)
        {
            // Returning in design mode keeps the designer from running the code below, which reads
            // RunConfig.
            if (DesignMode)
            {
                return;
            }
            try
            {
                // With more than one configured application the hint uses resource H_028,
                // otherwise H_033; both take the main app title as their argument.
                if (RunConfig.AppCollection.Count > 1)
                {
                    t_lbl_Hint.Text = string.Format(Resources.H_028, RunConfig.MainAppConfig.AppTitle);
                }
                else
                {
                    t_lbl_Hint.Text = string.Format(Resources.H_033, RunConfig.MainAppConfig.AppTitle);
                }
               
               
                // The designer starts this check box hidden, so it only appears when
                // SupportRemoteBackup is true.
                t_chk_RenoteBackup.Visible = RunConfig.MainAppConfig.SupportRemoteBackup;
                BindDateRangeComboBox();
                BindAppComboBox();
            }
            catch (Exception ex)
            {
                // Load errors are shown in a message box instead of propagating, so the form still
                // opens.
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 点击[开始]按钮
        /// </summary>
        private void t_btn_Enter_Click(object sender, EventArgs e)
        {
            try
            {
                // A null result means validation already showed a warning, so the dialog stays
                // open and BackupConfig is left null.
                BackupConfig = CreateBackupConfig();
                if (BackupConfig == null)
                {
                    return;
                }
                // Setting OK before Close lets the caller of ShowDialog tell a confirmed backup
                // from a cancel.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 调整窗体大小
        /// </summary>
        private void t_lbl_Setting_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Expands the form to 450 by 208 to fit the settings panel, and moves the remote check
            // box below it because the hint panel it sat beside is hidden.
            Height = 208;
            Width = 450;
            t_pl_Hint.Visible = false;
            t_pnl_Setting.Visible = true;
            t_lbl_Setting.Visible = false;
            t_chk_RenoteBackup.Location = new Point(91, 150);
        }

        /// <summary>
        /// 调整应用程序状态
        /// </summary>
        private void t_rdb_Part_CheckedChanged(object sender, EventArgs e)
        {
            // The application picker is only usable in the partial mode; in the all mode the
            // selection is ignored.
            t_cmb_App.Enabled = t_rdb_Part.Checked;
        }

        /// <summary>
        /// 自定义时间Check事件
        /// </summary>
        private void t_rdo_DateCustom_CheckedChanged(object sender, EventArgs e)
        {
            // The fixed range list and the custom start and end pickers are mutually exclusive,
            // mirroring which branch CreateBackupConfig takes.
            t_cmb_DateRange.Enabled = !t_rdo_DateCustom.Checked;
            t_dtp_StartTime.Enabled = t_rdo_DateCustom.Checked;
            t_dtp_EndTime.Enabled = t_rdo_DateCustom.Checked;
        }

        #endregion

        #region 方法

        /// <summary>
        /// 初始化应用程序下拉框
        /// </summary>
        private void BindAppComboBox()
        {
            List<MBizConfig> appList = new List<MBizConfig>();
            foreach (MBizConfig item in RunConfig.AppCollection.Values)
            {
                appList.Add(item);
            }

            // The drop grid shows one AppTitle column 200 wide and hides AppType; because
            // ValueMember is AppType, the selected values are app types.
            DataGridViewStyleConfig style = new DataGridViewStyleConfig();
            style.Add("AppTitle", Resources.H_254, 200);
            style.AddHide("AppType");
            style.BindSource = appList;

            t_cmb_App.ValueMember = "AppType";
            t_cmb_App.DisplayMember = "AppTitle";
            t_cmb_App.DropGridStyle = style;

        }

        /// <summary>
        /// 初始化备份时间范围下拉框
        /// </summary>
        private void BindDateRangeComboBox()
        {
            List<DictionaryEntry> dateList = new List<DictionaryEntry>();
            // Keys must match DateRanges member names because CreateBackupConfig parses
            // SelectedValue back into the enum, ignoring case.
            dateList.Add(new DictionaryEntry("Week", Resources.H_284));
            dateList.Add(new DictionaryEntry("Month", Resources.H_285));
            dateList.Add(new DictionaryEntry("ThreeMonth", Resources.H_286));
            dateList.Add(new DictionaryEntry("OneYear", Resources.H_287));

            t_cmb_DateRange.ValueMember = "Key";
            t_cmb_DateRange.DisplayMember = "Value";
            t_cmb_DateRange.DataSource = dateList;
            // Selecting index 0 makes Week the default range.
            t_cmb_DateRange.SelectedIndex = 0;
        }

        /// <summary>
        /// 创建备份配置
        /// </summary>
        private MBackupConfig CreateBackupConfig()
        {
            MBackupConfig myConfig = new MBackupConfig();
            myConfig.IsRemoteBackup = t_chk_RenoteBackup.Checked;
            // A local file name is only generated when remote backup is off; for remote backups
            // LocalBackupPath stays unset.
            if (!myConfig.IsRemoteBackup)
            {
                myConfig.LocalBackupPath = FileManage.Instance.CreateBackupFileName(BackupTypes.Sql);
            }
            myConfig.IsAllApp = t_rdb_All.Checked;
            if (t_rdb_Part.Checked)
            {
                // App types are only collected in partial mode; an empty or missing selection
                // aborts the whole config.
                myConfig.AppTypes = GetBackupAppTypes();
                if (myConfig.AppTypes == null || myConfig.AppTypes.Count == 0)
                {
                    return null;
                }
            }
            if (t_rdo_DateDefault.Checked)
            {
                myConfig.DateRange = (DateRanges)Enum.Parse(typeof(DateRanges), t_cmb_DateRange.SelectedValue.ToString(), true);
                if (myConfig.DateRange != DateRanges.All)
                {
                    // Start is computed back from the current time, so Month gives now minus one
                    // calendar month and EndTime is now.
                    myConfig.StartTime = FormatStartTime(myConfig.DateRange);
                    myConfig.EndTime = DateTime.Now;
                }
            }
            else
            {
                // The designer initialises both pickers with empty text, so empty text means the
                // user never picked a date.
                if (t_dtp_StartTime.Text == "" || t_dtp_EndTime.Text == "")
                {
                    UMessageBox.Waring(Resources.H_034);
                    return null;
                }
                if (t_dtp_StartTime.Value > t_dtp_EndTime.Value)
                {
                    UMessageBox.Waring(Resources.H_035);
                    return null;
                }
                myConfig.DateRange = DateRanges.Custom;
                myConfig.StartTime = t_dtp_StartTime.Value;
                // The end is pushed to 23:59:59 on the chosen day so records from that whole last
                // day fall inside the range.
                myConfig.EndTime = new DateTime(t_dtp_EndTime.Value.Year, t_dtp_EndTime.Value.Month, t_dtp_EndTime.Value.Day, 23, 59, 59);
            }

            return myConfig;
        }

        /// <summary>
        /// 获取备份的应用类型
        /// </summary>
        private List<string> GetBackupAppTypes()
        {
            // The multi-select combo returns its selection as a list; anything else, including no
            // selection, gives null and a warning.
            List<object> mySelAppTypes = t_cmb_App.SelectedValue as List<object>;
            if (mySelAppTypes == null)
            {
                UMessageBox.Waring(Resources.H_029);
                return null;
            }

            List<string> reList = new List<string>();
            // Walks the bound list and keeps each app whose type is in the selection, so the
            // result follows the list order and holds no duplicates.
            List<MBizConfig> appList = t_cmb_App.DataSource as List<MBizConfig>;
            foreach (MBizConfig item in appList)
            {
                if (!mySelAppTypes.Contains(item.AppType))
                {
                    continue;
                }
                reList.Add(item.AppType);
            }

            return reList;
        }

        /// <summary>
        /// 计算备份的开始时间
        /// </summary>
        private DateTime FormatStartTime(DateRanges myRange)
        {
            // Any range without a fixed offset, such as Custom, reaches the default branch and
            // throws.
            switch (myRange)
            {
                case DateRanges.Week:
                    return DateTime.Now.AddDays(-7);
                case DateRanges.Month:
                    return DateTime.Now.AddMonths(-1);
                case DateRanges.ThreeMonth:
                    return DateTime.Now.AddMonths(-3);
                case DateRanges.OneYear:
                    return DateTime.Now.AddYears(-1);
                default:
                    throw new DataManageException(Common.ExceptionType.System, "无效的备份时间范围");
            }
        }

        #endregion 

        #region 自动生成代码

        /// <summary> 
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only on an explicit dispose, then lets
            // the base form release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components = null;

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            BRIRITOR.UStyle.ControlEx.TextDisplayFormat textDisplayFormat1 = new BRIRITOR.UStyle.ControlEx.TextDisplayFormat();
            BRIRITOR.UStyle.ControlEx.TextSearchFormat textSearchFormat1 = new BRIRITOR.UStyle.ControlEx.TextSearchFormat();
            BRIRITOR.UStyle.ControlEx.CustomSearch customSearch1 = new BRIRITOR.UStyle.ControlEx.CustomSearch();
            this.t_pl_Hint = new UPanel(this.components);
            this.uLabel5 = new ULabel(this.components);
            this.t_lbl_Hint = new ULabel(this.components);
            this.t_chk_RenoteBackup = new UCheckBox(this.components);
            this.t_lbl_Setting = new LinkLabel();
            this.t_btn_Cancel = new UButton(this.components);
            this.t_btn_Enter = new UButton(this.components);
            this.t_pnl_Setting = new UPanel(this.components);
            this.uPanel1 = new UPanel(this.components);
            this.t_cmb_DateRange = new UComboBox(this.components);
            this.t_dtp_EndTime = new UDateTimePicker(this.components);
            this.uLabel2 = new ULabel(this.components);
            this.t_dtp_StartTime = new UDateTimePicker(this.components);
            this.t_rdo_DateCustom = new URadioButton(this.components);
            this.t_rdo_DateDefault = new URadioButton(this.components);
            this.uLabel1 = new ULabel(this.components);
            this.t_cmb_App = new UComboBoxGrid(this.components);
            this.t_rdb_Part = new URadioButton(this.components);
            this.t_rdb_All = new URadioButton(this.components);
            this.uLabel4 = new ULabel(this.components);
            this.t_pl_Hint.SuspendLayout();
            this.t_pnl_Setting.SuspendLayout();
            this.uPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_pl_Hint
            // 
            this.t_pl_Hint.Controls.Add(this.uLabel5);
            this.t_pl_Hint.Controls.Add(this.t_lbl_Hint);
            this.t_pl_Hint.Location = new System.Drawing.Point(9, 41);
            this.t_pl_Hint.Name = "t_pl_Hint";
            this.t_pl_Hint.Size = new System.Drawing.Size(391, 56);
            this.t_pl_Hint.TabIndex = 9;
            // 
            // uLabel5
            // 
            this.uLabel5.BackColor = System.Drawing.Color.Transparent;
            this.uLabel5.Image = global::BRIRITOR.DataManage.Properties.Resources.Success;
            this.uLabel5.Location = new System.Drawing.Point(30, 17);
            this.uLabel5.Name = "uLabel5";
            this.uLabel5.Size = new System.Drawing.Size(62, 37);
            this.uLabel5.TabIndex = 8;
            // 
            // t_lbl_Hint
            // 
            this.t_lbl_Hint.AutoSize = true;
            this.t_lbl_Hint.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Hint.Location = new System.Drawing.Point(98, 27);
            this.t_lbl_Hint.Name = "t_lbl_Hint";
            this.t_lbl_Hint.Size = new System.Drawing.Size(149, 12);
            this.t_lbl_Hint.TabIndex = 7;
            this.t_lbl_Hint.Text = "uLabel7";
            // 
            // t_chk_RenoteBackup
            // 
            this.t_chk_RenoteBackup.AutoSize = true;
            this.t_chk_RenoteBackup.BackColor = System.Drawing.Color.Transparent;
            this.t_chk_RenoteBackup.Location = new System.Drawing.Point(108, 94);
            this.t_chk_RenoteBackup.Name = "t_chk_RenoteBackup";
            this.t_chk_RenoteBackup.ReadOnlyColor = BRIRITOR.UStyle.Model.ReadOnlyColors.Unchanged;
            this.t_chk_RenoteBackup.Size = new System.Drawing.Size(144, 16);
            this.t_chk_RenoteBackup.TabIndex = 9;
            this.t_chk_RenoteBackup.Text = "使用服务器备份数据";
            this.t_chk_RenoteBackup.UseVisualStyleBackColor = false;
            this.t_chk_RenoteBackup.Visible = false;
            // 
            // t_lbl_Setting
            // 
            this.t_lbl_Setting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.t_lbl_Setting.AutoSize = true;
            this.t_lbl_Setting.Location = new System.Drawing.Point(19, 137);
            this.t_lbl_Setting.Name = "t_lbl_Setting";
            this.t_lbl_Setting.Size = new System.Drawing.Size(53, 12);
            this.t_lbl_Setting.TabIndex = 10;
            this.t_lbl_Setting.TabStop = true;
            this.t_lbl_Setting.Text = "高级设置";
            this.t_lbl_Setting.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.t_lbl_Setting_LinkClicked);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.t_btn_Cancel.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Cancel.Location = new System.Drawing.Point(335, 126);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Cancel.TabIndex = 14;
            this.t_btn_Cancel.Text = "取消";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // t_btn_Enter
            // 
            this.t_btn_Enter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.t_btn_Enter.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Enter.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Enter.Location = new System.Drawing.Point(264, 126);
            this.t_btn_Enter.Name = "t_btn_Enter";
            this.t_btn_Enter.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Enter.TabIndex = 0;
            this.t_btn_Enter.Text = "确定";
            this.t_btn_Enter.UseVisualStyleBackColor = false;
            this.t_btn_Enter.Click += new System.EventHandler(this.t_btn_Enter_Click);
            // 
            // t_pnl_Setting
            // 
            this.t_pnl_Setting.Controls.Add(this.uPanel1);
            this.t_pnl_Setting.Controls.Add(this.uLabel1);
            this.t_pnl_Setting.Controls.Add(this.t_cmb_App);
            this.t_pnl_Setting.Controls.Add(this.t_rdb_Part);
            this.t_pnl_Setting.Controls.Add(this.t_rdb_All);
            this.t_pnl_Setting.Controls.Add(this.uLabel4);
            this.t_pnl_Setting.Location = new System.Drawing.Point(9, 41);
            this.t_pnl_Setting.Name = "t_pnl_Setting";
            this.t_pnl_Setting.Size = new System.Drawing.Size(432, 103);
            this.t_pnl_Setting.TabIndex = 15;
            this.t_pnl_Setting.Visible = false;
            // 
            // uPanel1
            // 
            this.uPanel1.Controls.Add(this.t_cmb_DateRange);
            this.uPanel1.Controls.Add(this.t_dtp_EndTime);
            this.uPanel1.Controls.Add(this.uLabel2);
            this.uPanel1.Controls.Add(this.t_dtp_StartTime);
            this.uPanel1.Controls.Add(this.t_rdo_DateCustom);
            this.uPanel1.Controls.Add(this.t_rdo_DateDefault);
            this.uPanel1.Location = new System.Drawing.Point(78, 6);
            this.uPanel1.Name = "uPanel1";
            this.uPanel1.Size = new System.Drawing.Size(345, 47);
            this.uPanel1.TabIndex = 18;
            // 
            // t_cmb_DateRange
            // 
            this.t_cmb_DateRange.BackColor = System.Drawing.Color.White;
            this.t_cmb_DateRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.t_cmb_DateRange.DropMenuHeight = 106;
            this.t_cmb_DateRange.FormattingEnabled = true;
            this.t_cmb_DateRange.IntegralHeight = false;
            this.t_cmb_DateRange.Location = new System.Drawing.Point(66, 2);
            this.t_cmb_DateRange.Name = "t_cmb_DateRange";
            this.t_cmb_DateRange.SelectedRecord = null;
            this.t_cmb_DateRange.Size = new System.Drawing.Size(121, 20);
            this.t_cmb_DateRange.TabIndex = 8;
            // 
            // t_dtp_EndTime
            // 
            this.t_dtp_EndTime.BackColor = System.Drawing.Color.White;
            this.t_dtp_EndTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.t_dtp_EndTime.Enabled = false;
            this.t_dtp_EndTime.FormattingEnabled = true;
            this.t_dtp_EndTime.Location = new System.Drawing.Point(221, 24);
            this.t_dtp_EndTime.MaxLength = 32767;
            this.t_dtp_EndTime.Name = "t_dtp_EndTime";
            this.t_dtp_EndTime.Size = new System.Drawing.Size(121, 20);
            this.t_dtp_EndTime.TabIndex = 7;
            this.t_dtp_EndTime.Text = "";
            this.t_dtp_EndTime.TextDisplayFormat = null;
            this.t_dtp_EndTime.TextSearchFormat = null;
            this.t_dtp_EndTime.ValidateRecord = false;
            this.t_dtp_EndTime.Value = new System.DateTime(((long)(0)));
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(196, 28);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new System.Drawing.Size(17, 12);
            this.uLabel2.TabIndex = 6;
            this.uLabel2.Text = "--";
            // 
            // t_dtp_StartTime
            // 
            this.t_dtp_StartTime.BackColor = System.Drawing.Color.White;
            this.t_dtp_StartTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.t_dtp_StartTime.Enabled = false;
            this.t_dtp_StartTime.FormattingEnabled = true;
            this.t_dtp_StartTime.Location = new System.Drawing.Point(66, 24);
            this.t_dtp_StartTime.MaxLength = 32767;
            this.t_dtp_StartTime.Name = "t_dtp_StartTime";
            this.t_dtp_StartTime.Size = new System.Drawing.Size(121, 20);
            this.t_dtp_StartTime.TabIndex = 5;
            this.t_dtp_StartTime.Text = "";
            this.t_dtp_StartTime.TextDisplayFormat = null;
            this.t_dtp_StartTime.TextSearchFormat = null;
            this.t_dtp_StartTime.ValidateRecord = false;
            this.t_dtp_StartTime.Value = new System.DateTime(((long)(0)));
            // 
            // t_rdo_DateCustom
            // 
            this.t_rdo_DateCustom.AutoSize = true;
            this.t_rdo_DateCustom.BackColor = System.Drawing.Color.Transparent;
            this.t_rdo_DateCustom.Location = new System.Drawing.Point(4, 26);
            this.t_rdo_DateCustom.Name = "t_rdo_DateCustom";
            this.t_rdo_DateCustom.Size = new System.Drawing.Size(59, 16);
            this.t_rdo_DateCustom.TabIndex = 4;
            this.t_rdo_DateCustom.Text = "自定义";
            this.t_rdo_DateCustom.UseVisualStyleBackColor = false;
            this.t_rdo_DateCustom.CheckedChanged += new System.EventHandler(this.t_rdo_DateCustom_CheckedChanged);
            // 
            // t_rdo_DateDefault
            // 
            this.t_rdo_DateDefault.AutoSize = true;
            this.t_rdo_DateDefault.BackColor = System.Drawing.Color.Transparent;
            this.t_rdo_DateDefault.Checked = true;
            this.t_rdo_DateDefault.Location = new System.Drawing.Point(4, 4);
            this.t_rdo_DateDefault.Name = "t_rdo_DateDefault";
            this.t_rdo_DateDefault.Size = new System.Drawing.Size(47, 16);
            this.t_rdo_DateDefault.TabIndex = 0;
            this.t_rdo_DateDefault.TabStop = true;
            this.t_rdo_DateDefault.Text = "最近";
            this.t_rdo_DateDefault.UseVisualStyleBackColor = false;
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(22, 12);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(53, 12);
            this.uLabel1.TabIndex = 17;
            this.uLabel1.Text = "时间范围";
            // 
            // t_cmb_App
            // 
            this.t_cmb_App.BackColor = System.Drawing.Color.White;
            this.t_cmb_App.DisplayMember = null;
            this.t_cmb_App.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.t_cmb_App.DropGridStyle = null;
            this.t_cmb_App.DropMenuSetType = BRIRITOR.UStyle.Model.DropMenuSetTypes.None;
            this.t_cmb_App.Enabled = false;
            this.t_cmb_App.ExContainerLocation = BRIRITOR.UStyle.Model.ExContainerLocations.Top;
            this.t_cmb_App.ExtendContainer = null;
            this.t_cmb_App.FormattingEnabled = true;
            this.t_cmb_App.Location = new System.Drawing.Point(144, 80);
            this.t_cmb_App.MaxLength = 32767;
            this.t_cmb_App.MultiSelect = true;
            this.t_cmb_App.Name = "t_cmb_App";
            this.t_cmb_App.Size = new System.Drawing.Size(276, 20);
            this.t_cmb_App.TabIndex = 5;
            textDisplayFormat1.EndChar = ' ';
            textDisplayFormat1.FormatString = null;
            textDisplayFormat1.StartChar = ' ';
            this.t_cmb_App.TextDisplayFormat = textDisplayFormat1;
            customSearch1.IncludeSearchFields = null;
            customSearch1.LeftIncludeSearchFields = null;
            textSearchFormat1.CustomSearchMode = customSearch1;
            textSearchFormat1.SearchFields = null;
            textSearchFormat1.TextSearchMode = BRIRITOR.UStyle.Model.TextSearchModes.Include;
            this.t_cmb_App.TextSearchFormat = textSearchFormat1;
            this.t_cmb_App.ValueMember = null;
            // 
            // t_rdb_Part
            // 
            this.t_rdb_Part.AutoSize = true;
            this.t_rdb_Part.BackColor = System.Drawing.Color.Transparent;
            this.t_rdb_Part.Location = new System.Drawing.Point(81, 82);
            this.t_rdb_Part.Name = "t_rdb_Part";
            this.t_rdb_Part.Size = new System.Drawing.Size(47, 16);
            this.t_rdb_Part.TabIndex = 3;
            this.t_rdb_Part.Text = "部分";
            this.t_rdb_Part.UseVisualStyleBackColor = false;
            this.t_rdb_Part.CheckedChanged += new System.EventHandler(this.t_rdb_Part_CheckedChanged);
            // 
            // t_rdb_All
            // 
            this.t_rdb_All.AutoSize = true;
            this.t_rdb_All.BackColor = System.Drawing.Color.Transparent;
            this.t_rdb_All.Checked = true;
            this.t_rdb_All.Location = new System.Drawing.Point(81, 60);
            this.t_rdb_All.Name = "t_rdb_All";
            this.t_rdb_All.Size = new System.Drawing.Size(47, 16);
            this.t_rdb_All.TabIndex = 1;
            this.t_rdb_All.TabStop = true;
            this.t_rdb_All.Text = "全部";
            this.t_rdb_All.UseVisualStyleBackColor = false;
            // 
            // uLabel4
            // 
            this.uLabel4.AutoSize = true;
            this.uLabel4.BackColor = System.Drawing.Color.Transparent;
            this.uLabel4.Location = new System.Drawing.Point(22, 62);
            this.uLabel4.Name = "uLabel4";
            this.uLabel4.Size = new System.Drawing.Size(53, 12);
            this.uLabel4.TabIndex = 16;
            this.uLabel4.Text = "备份应用";
            // 
            // FrmDataBackup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 160);
            this.Controls.Add(this.t_chk_RenoteBackup);
            this.Controls.Add(this.t_pnl_Setting);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_Enter);
            this.Controls.Add(this.t_lbl_Setting);
            this.Controls.Add(this.t_pl_Hint);
            this.Name = "FrmDataBackup";
            this.Text = "数据备份";
            this.Load += new System.EventHandler(this.FrmDataBackup_Load);
            this.t_pl_Hint.ResumeLayout(false);
            this.t_pl_Hint.PerformLayout();
            this.t_pnl_Setting.ResumeLayout(false);
            this.t_pnl_Setting.PerformLayout();
            this.uPanel1.ResumeLayout(false);
            this.uPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private UPanel t_pl_Hint;
        private ULabel uLabel5;
        private ULabel t_lbl_Hint;
        private LinkLabel t_lbl_Setting;
        private UButton t_btn_Cancel;
        private UButton t_btn_Enter;
        private UCheckBox t_chk_RenoteBackup;
        private UPanel t_pnl_Setting;
        private URadioButton t_rdb_All;
        private URadioButton t_rdb_Part;
        private UComboBoxGrid t_cmb_App;
        private ULabel uLabel4;
        private UPanel uPanel1;
        private ULabel uLabel1;
        private UDateTimePicker t_dtp_EndTime;
        private ULabel uLabel2;
        private UDateTimePicker t_dtp_StartTime;
        private URadioButton t_rdo_DateCustom;
        private URadioButton t_rdo_DateDefault;
        private UComboBox t_cmb_DateRange;

        #endregion
    }
}
