/*
 * Shows a settings dialog that loads backup and log settings into controls, checks them, and saves
 * them back. On Load, accounts without admin rights get the admin, log-day and auto-backup
 * controls disabled, and then LoadConfigInfo fills every control. Confirm runs JudgeValidate, then
 * UpdateConfigInfo, then RunConfig.ResetSaveDirectory, and closes the form. m_CurrentConfig is
 * shared state: LoadConfigInfo sets it and UpdateConfigInfo changes and saves that same object.
 * Load must therefore run before confirm. Any exception goes to UMessageBox.Exception, and the
 * form stays open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BRIRITOR.CysaRel.Forms;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using BRIRITOR.DataManage.Model;
using BRIRITOR.DataManage.Bll;

namespace BRIRITOR.DataManage
{
    /// <summary>
    /// 设置
    /// </summary>
    internal class FrmSetting : UBaseForm
    {
        /// <summary>
        /// Set by LoadConfigInfo. UpdateConfigInfo overwrites only the full-days, increment-days
        /// and admin-only values before passing the same object back to the manager.
        /// </summary>
        private MConfigInfo m_CurrentConfig;
        public FrmSetting() 
        {
            InitializeComponent();

            // Created here so the manager exists before the Load event reads through it.
            m_ParamsManager = new BLocalParamsManage();
        }

        //========================================================================================
        #region 事件处理
        private BLocalParamsManage m_ParamsManager;
        private void FrmSetting_Load(object sender, EventArgs e)
        {
            try
            {
                // Hiding the group covers the case where backup cycles are not supported. A
                // non-admin account still sees the group, but disabled.
                if (!RunConfig.MainAppConfig.SupportBackupCycle) t_gb_AutoBackup.Visible = false;
                if (!RunConfig.IsAdminAccount)
                {
                    t_ckb_Admin.Enabled = false;
                    t_nud_LogDays.Enabled = false;
                    t_gb_AutoBackup.Enabled = false;
                }

                // Runs after the enable and disable rules, so a failure while loading still leaves
                // those rules applied.
                LoadConfigInfo();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        #endregion

   

        //========================================================================================
        #region 事件处理
        /// <summary>
        /// 确定
        /// </summary>
        private void t_btn_Enter_Click(object sender, EventArgs e)
        {
            try
            {
                // A failed check returns before anything is saved, so the dialog stays open for
                // correction.
                bool isOk = JudgeValidate();
                if (!isOk) return;

                UpdateConfigInfo();
                // Runs only after UpdateConfigInfo has written the directory and other settings.
                RunConfig.ResetSaveDirectory();
                this.Close();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void t_txt_LocalDirectory_EditButtonClick(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = t_fbd_Backup.ShowDialog();
                if (result != DialogResult.OK) return;

                t_txt_LocalDirectory.Text = t_fbd_Backup.SelectedPath;
                // Keeps the stored path ending in a separator. For example, "D:\Backup" becomes
                // "D:\Backup\", while a drive root such as "D:\" is left unchanged.
                if (!t_txt_LocalDirectory.Text.EndsWith("\\")) t_txt_LocalDirectory.Text += "\\";
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
            
        }
        #endregion

        

        //========================================================================================
        #region 数据处理
        /// <summary>
        /// 加载备份配置信息
        /// </summary>
        private void LoadConfigInfo()
        {
            m_CurrentConfig = m_ParamsManager.GetConfigInfo();

            t_txt_LocalDirectory.Text = RunConfig.MainAppConfig.GetLocalSaveDirectory();
            t_nud_Full.Value = m_CurrentConfig.FullDays.GetIntValue();
            t_nud_Increment.Value = m_CurrentConfig.IncrementDays.GetIntValue();
            // The box is checked only for an exact match with SR.YesString. Any other stored
            // string shows as unchecked.
            t_ckb_Admin.Checked = m_CurrentConfig.IsOnlyAdmin.ParamsValue == SR.YesString;
            t_nud_FileCount.Value = m_ParamsManager.GetAutoBackupCount();
            t_nud_LogDays.Value = m_ParamsManager.GetMaxLogDays();
            // Editing the increment interval is allowed only when remote backup is supported.
            t_nud_Increment.Enabled = RunConfig.MainAppConfig.SupportRemoteBackup;
        }

        private bool JudgeValidate()
        {
            // The increment interval may not exceed the full interval. For example, full 7 with
            // increment 10 shows warning H_004, while 7 with 7 passes.
            if (t_nud_Increment.Value > t_nud_Full.Value) 
            {
                UMessageBox.Waring(BRIRITOR.DataManage.Properties.Resources.H_004);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 更新配置信息
        /// </summary>
        private void UpdateConfigInfo()
        { 
            // Day counts are stored as the decimal's string form, for example "7".
            m_CurrentConfig.FullDays.ParamsValue = t_nud_Full.Value.ToString();
            m_CurrentConfig.IncrementDays.ParamsValue = t_nud_Increment.Value.ToString();
            // Stored as SR.YesString / SR.NoString, the values BLocalParamsManage.IsOnlyAdminUsing reads.
            m_CurrentConfig.IsOnlyAdmin.ParamsValue = t_ckb_Admin.Checked ? SR.YesString : SR.NoString;

            m_ParamsManager.UpdateConfigInfo(m_CurrentConfig);

            // When the directory box is disabled, the stored directory is left untouched.
            if (t_txt_LocalDirectory.Enabled) RunConfig.MainAppConfig.SaveLocalDirectory(t_txt_LocalDirectory.Text);
            // The casts fit in an int because the designer ranges are 1–30 for the file count and
            // 5–500 for log days.
            m_ParamsManager.UpdateAutoBackupCount((int)(t_nud_FileCount.Value));
            m_ParamsManager.UpdateMaxLogDays((int)(t_nud_LogDays.Value));

        }
        #endregion

        //==============================================================================
        #region 自动生成的代码

        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Sets up the layout. The ranges are Full 3–30, Increment 1–30, FileCount 1–30 and LogDays
        /// 5–500. The Cancel button is also the form's CancelButton, so pressing Esc closes the
        /// form without saving.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_gb_AutoBackup = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.uLabel6 = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel5 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_nud_FileCount = new BRIRITOR.UStyle.UNumericUpDown(this.components);
            this.uLabel2 = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel4 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_nud_Increment = new BRIRITOR.UStyle.UNumericUpDown(this.components);
            this.t_nud_Full = new BRIRITOR.UStyle.UNumericUpDown(this.components);
            this.t_lbl_Increment = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_gb_Default = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.uLabel8 = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel7 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_nud_LogDays = new BRIRITOR.UStyle.UNumericUpDown(this.components);
            this.uLabel3 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_ckb_Admin = new BRIRITOR.UStyle.UCheckBox(this.components);
            this.t_txt_LocalDirectory = new BRIRITOR.UStyle.UButtonEdit(this.components);
            this.t_btn_Enter = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Cancel = new BRIRITOR.UStyle.UButton(this.components);
            this.t_fbd_Backup = new System.Windows.Forms.FolderBrowserDialog();
            this.t_gb_AutoBackup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_nud_FileCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_nud_Increment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_nud_Full)).BeginInit();
            this.t_gb_Default.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_nud_LogDays)).BeginInit();
            this.SuspendLayout();
            // 
            // t_gb_AutoBackup
            // 
            this.t_gb_AutoBackup.CaptionTextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_gb_AutoBackup.Controls.Add(this.uLabel6);
            this.t_gb_AutoBackup.Controls.Add(this.uLabel5);
            this.t_gb_AutoBackup.Controls.Add(this.t_nud_FileCount);
            this.t_gb_AutoBackup.Controls.Add(this.uLabel2);
            this.t_gb_AutoBackup.Controls.Add(this.uLabel4);
            this.t_gb_AutoBackup.Controls.Add(this.t_nud_Increment);
            this.t_gb_AutoBackup.Controls.Add(this.t_nud_Full);
            this.t_gb_AutoBackup.Controls.Add(this.t_lbl_Increment);
            this.t_gb_AutoBackup.Controls.Add(this.uLabel1);
            this.t_gb_AutoBackup.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.LineBorder;
            this.t_gb_AutoBackup.Location = new System.Drawing.Point(15, 153);
            this.t_gb_AutoBackup.Name = "t_gb_AutoBackup";
            this.t_gb_AutoBackup.Size = new System.Drawing.Size(457, 108);
            this.t_gb_AutoBackup.TabIndex = 3;
            this.t_gb_AutoBackup.TabStop = false;
            this.t_gb_AutoBackup.Text = "自动备份";
            // 
            // uLabel6
            // 
            this.uLabel6.AutoSize = true;
            this.uLabel6.BackColor = System.Drawing.Color.Transparent;
            this.uLabel6.Location = new System.Drawing.Point(209, 84);
            this.uLabel6.Name = "uLabel6";
            this.uLabel6.Size = new System.Drawing.Size(29, 12);
            this.uLabel6.TabIndex = 8;
            this.uLabel6.Text = "天内";
            // 
            // uLabel5
            // 
            this.uLabel5.AutoSize = true;
            this.uLabel5.BackColor = System.Drawing.Color.Transparent;
            this.uLabel5.Location = new System.Drawing.Point(209, 57);
            this.uLabel5.Name = "uLabel5";
            this.uLabel5.Size = new System.Drawing.Size(29, 12);
            this.uLabel5.TabIndex = 7;
            this.uLabel5.Text = "天内";
            // 
            // t_nud_FileCount
            // 
            this.t_nud_FileCount.BackColor = System.Drawing.Color.White;
            this.t_nud_FileCount.Location = new System.Drawing.Point(107, 80);
            this.t_nud_FileCount.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.t_nud_FileCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.t_nud_FileCount.Name = "t_nud_FileCount";
            this.t_nud_FileCount.Size = new System.Drawing.Size(96, 21);
            this.t_nud_FileCount.TabIndex = 6;
            this.t_nud_FileCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(12, 84);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new System.Drawing.Size(89, 12);
            this.uLabel2.TabIndex = 5;
            this.uLabel2.Text = "本地保留备份数";
            // 
            // uLabel4
            // 
            this.uLabel4.AutoSize = true;
            this.uLabel4.BackColor = System.Drawing.Color.Transparent;
            this.uLabel4.Location = new System.Drawing.Point(209, 30);
            this.uLabel4.Name = "uLabel4";
            this.uLabel4.Size = new System.Drawing.Size(29, 12);
            this.uLabel4.TabIndex = 4;
            this.uLabel4.Text = "天内";
            // 
            // t_nud_Increment
            // 
            this.t_nud_Increment.BackColor = System.Drawing.Color.White;
            this.t_nud_Increment.Location = new System.Drawing.Point(107, 53);
            this.t_nud_Increment.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.t_nud_Increment.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.t_nud_Increment.Name = "t_nud_Increment";
            this.t_nud_Increment.Size = new System.Drawing.Size(96, 21);
            this.t_nud_Increment.TabIndex = 3;
            this.t_nud_Increment.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // t_nud_Full
            // 
            this.t_nud_Full.BackColor = System.Drawing.Color.White;
            this.t_nud_Full.Location = new System.Drawing.Point(107, 26);
            this.t_nud_Full.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.t_nud_Full.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.t_nud_Full.Name = "t_nud_Full";
            this.t_nud_Full.Size = new System.Drawing.Size(96, 21);
            this.t_nud_Full.TabIndex = 2;
            this.t_nud_Full.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // t_lbl_Increment
            // 
            this.t_lbl_Increment.AutoSize = true;
            this.t_lbl_Increment.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Increment.Location = new System.Drawing.Point(24, 57);
            this.t_lbl_Increment.Name = "t_lbl_Increment";
            this.t_lbl_Increment.Size = new System.Drawing.Size(77, 12);
            this.t_lbl_Increment.TabIndex = 1;
            this.t_lbl_Increment.Text = "增量备份间隔";
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(24, 30);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(77, 12);
            this.uLabel1.TabIndex = 0;
            this.uLabel1.Text = "完整备份间隔";
            // 
            // t_gb_Default
            // 
            this.t_gb_Default.CaptionTextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_gb_Default.Controls.Add(this.uLabel8);
            this.t_gb_Default.Controls.Add(this.uLabel7);
            this.t_gb_Default.Controls.Add(this.t_nud_LogDays);
            this.t_gb_Default.Controls.Add(this.uLabel3);
            this.t_gb_Default.Controls.Add(this.t_ckb_Admin);
            this.t_gb_Default.Controls.Add(this.t_txt_LocalDirectory);
            this.t_gb_Default.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.LineBorder;
            this.t_gb_Default.Location = new System.Drawing.Point(15, 44);
            this.t_gb_Default.Name = "t_gb_Default";
            this.t_gb_Default.Size = new System.Drawing.Size(457, 103);
            this.t_gb_Default.TabIndex = 1;
            this.t_gb_Default.TabStop = false;
            this.t_gb_Default.Text = "基本设置";
            // 
            // uLabel8
            // 
            this.uLabel8.AutoSize = true;
            this.uLabel8.BackColor = System.Drawing.Color.Transparent;
            this.uLabel8.Location = new System.Drawing.Point(209, 73);
            this.uLabel8.Name = "uLabel8";
            this.uLabel8.Size = new System.Drawing.Size(29, 12);
            this.uLabel8.TabIndex = 9;
            this.uLabel8.Text = "天内";
            // 
            // uLabel7
            // 
            this.uLabel7.AutoSize = true;
            this.uLabel7.BackColor = System.Drawing.Color.Transparent;
            this.uLabel7.Location = new System.Drawing.Point(24, 73);
            this.uLabel7.Name = "uLabel7";
            this.uLabel7.Size = new System.Drawing.Size(77, 12);
            this.uLabel7.TabIndex = 8;
            this.uLabel7.Text = "日志最大天数";
            // 
            // t_nud_LogDays
            // 
            this.t_nud_LogDays.BackColor = System.Drawing.Color.White;
            this.t_nud_LogDays.Location = new System.Drawing.Point(107, 69);
            this.t_nud_LogDays.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.t_nud_LogDays.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.t_nud_LogDays.Name = "t_nud_LogDays";
            this.t_nud_LogDays.Size = new System.Drawing.Size(96, 21);
            this.t_nud_LogDays.TabIndex = 8;
            this.t_nud_LogDays.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // uLabel3
            // 
            this.uLabel3.AutoSize = true;
            this.uLabel3.BackColor = System.Drawing.Color.Transparent;
            this.uLabel3.Location = new System.Drawing.Point(24, 45);
            this.uLabel3.Name = "uLabel3";
            this.uLabel3.Size = new System.Drawing.Size(77, 12);
            this.uLabel3.TabIndex = 6;
            this.uLabel3.Text = "本地保存目录";
            // 
            // t_ckb_Admin
            // 
            this.t_ckb_Admin.AutoSize = true;
            this.t_ckb_Admin.BackColor = System.Drawing.Color.Transparent;
            this.t_ckb_Admin.Location = new System.Drawing.Point(107, 18);
            this.t_ckb_Admin.Name = "t_ckb_Admin";
            this.t_ckb_Admin.ReadOnlyColor = BRIRITOR.UStyle.Model.ReadOnlyColors.Standard;
            this.t_ckb_Admin.Size = new System.Drawing.Size(120, 16);
            this.t_ckb_Admin.TabIndex = 5;
            this.t_ckb_Admin.Text = "本地管理员数据同步";
            this.t_ckb_Admin.UseVisualStyleBackColor = false;
            // 
            // t_txt_LocalDirectory
            // 
            this.t_txt_LocalDirectory.AutoHideButton = false;
            this.t_txt_LocalDirectory.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.t_txt_LocalDirectory.ExtendControl = null;
            this.t_txt_LocalDirectory.ExtendSource = null;
            this.t_txt_LocalDirectory.FormattingEnabled = true;
            this.t_txt_LocalDirectory.IsSyncReadOnly = false;
            this.t_txt_LocalDirectory.Location = new System.Drawing.Point(107, 42);
            this.t_txt_LocalDirectory.MaxLength = 32767;
            this.t_txt_LocalDirectory.Name = "t_txt_LocalDirectory";
            this.t_txt_LocalDirectory.ReadOnly = true;
            this.t_txt_LocalDirectory.ReadOnlyType = BRIRITOR.UStyle.Model.ReadOnlyTypes.ButtonExc;
            this.t_txt_LocalDirectory.Size = new System.Drawing.Size(328, 20);
            this.t_txt_LocalDirectory.TabIndex = 7;
            this.t_txt_LocalDirectory.TextDisplayFormat = null;
            this.t_txt_LocalDirectory.TextSearchFormat = null;
            this.t_txt_LocalDirectory.ValidateRecord = false;
            this.t_txt_LocalDirectory.EditButtonClick += new System.EventHandler(this.t_txt_LocalDirectory_EditButtonClick);
            // 
            // t_btn_Enter
            // 
            this.t_btn_Enter.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Enter.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Enter.Location = new System.Drawing.Point(326, 274);
            this.t_btn_Enter.Name = "t_btn_Enter";
            this.t_btn_Enter.Size = new System.Drawing.Size(70, 23);
            this.t_btn_Enter.TabIndex = 5;
            this.t_btn_Enter.Text = "确定";
            this.t_btn_Enter.UseVisualStyleBackColor = false;
            this.t_btn_Enter.Click += new System.EventHandler(this.t_btn_Enter_Click);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.t_btn_Cancel.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Cancel.Location = new System.Drawing.Point(402, 274);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(70, 23);
            this.t_btn_Cancel.TabIndex = 7;
            this.t_btn_Cancel.Text = "取消";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // t_fbd_Backup
            // 
            this.t_fbd_Backup.Description = "请选择一个本地备份保存目录:";
            // 
            // FrmSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.t_btn_Cancel;
            this.ClientSize = new System.Drawing.Size(485, 312);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_Enter);
            this.Controls.Add(this.t_gb_Default);
            this.Controls.Add(this.t_gb_AutoBackup);
            this.Name = "FrmSetting";
            this.Text = "设置";
            this.Load += new System.EventHandler(this.FrmSetting_Load);
            this.t_gb_AutoBackup.ResumeLayout(false);
            this.t_gb_AutoBackup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_nud_FileCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_nud_Increment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_nud_Full)).EndInit();
            this.t_gb_Default.ResumeLayout(false);
            this.t_gb_Default.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_nud_LogDays)).EndInit();
            this.ResumeLayout(false);

        }

        private BRIRITOR.UStyle.UGroupBox t_gb_AutoBackup;
        private BRIRITOR.UStyle.UNumericUpDown t_nud_Increment;
        private BRIRITOR.UStyle.UNumericUpDown t_nud_Full;
        private BRIRITOR.UStyle.ULabel t_lbl_Increment;
        private BRIRITOR.UStyle.ULabel uLabel1;
        private BRIRITOR.UStyle.UGroupBox t_gb_Default;
        private BRIRITOR.UStyle.UButtonEdit t_txt_LocalDirectory;
        private BRIRITOR.UStyle.ULabel uLabel3;
        private BRIRITOR.UStyle.UCheckBox t_ckb_Admin;
        private BRIRITOR.UStyle.UButton t_btn_Enter;
        private BRIRITOR.UStyle.UButton t_btn_Cancel;
        private System.Windows.Forms.FolderBrowserDialog t_fbd_Backup;
        private BRIRITOR.UStyle.ULabel uLabel4;
        private BRIRITOR.UStyle.UNumericUpDown t_nud_FileCount;
        private BRIRITOR.UStyle.ULabel uLabel2;
        private BRIRITOR.UStyle.ULabel uLabel6;
        private BRIRITOR.UStyle.ULabel uLabel5;
        private BRIRITOR.UStyle.ULabel uLabel8;
        private BRIRITOR.UStyle.ULabel uLabel7;
        private BRIRITOR.UStyle.UNumericUpDown t_nud_LogDays;
        #endregion

    }
}
