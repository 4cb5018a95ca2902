/*
 * Shows one attachment as a row with its name as a link and export and delete icons, acting on
 * whatever is held in CurrentAttachment. Clicking the name either hands the attachment to
 * OnOpenAttachment or opens it here. A new attachment opens from its AttachPath. An existing one
 * is first written to the temp directory, from Body or from bytes fetched through
 * OnReadAttachmentBody. Export writes the same content to a path the user picks, and delete asks
 * before raising OnDeleteAttachment. CurrentAttachment must be set before Load, because Load reads
 * its name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using BRIRITOR.Common;
using BRIRITOR.Common.IO;
using BRIRITOR.UStyle.StyleManage;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.Properties;


namespace BRIRITOR.UStyle.AttachmentEx
{
    /// <summary>
    /// 附件显示控件
    /// </summary>
    internal class UAttachmentDetail : UUserControl
    {
        /// <summary>
        /// Starts false, matching the delete label, which is enabled by default.
        /// </summary>
        bool m_ReadOnly = false;
        /// <summary>
        /// Starts true, matching the export label, which is visible by default.
        /// </summary>
        bool m_AllowExport = true;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.LinkLabel t_lbl_FileName;
        private System.Windows.Forms.Label t_lbl_Export;
        private System.Windows.Forms.Label t_lbl_Delete;
        private System.Windows.Forms.ToolTip t_tip_Info;

        /// <summary>
        /// 创建附件显示控件
        /// </summary>
        public UAttachmentDetail()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it assigns images to the labels created
            // there.
            InitControlStyle();
        }

        #region Property

        /// <summary>
        /// 获取或设置当前附件
        /// </summary>
        public UAttachment CurrentAttachment { get; set; }

        /// <summary>
        /// 获取或设置删除当前附件事件
        /// </summary>
        public DeleteAttachmentControlEventHandle OnDeleteAttachment { get; set; }

        /// <summary>
        /// 获取或设置打开当前附件事件
        /// </summary>
        public AttachmentEventHandle OnOpenAttachment { get; set; }

        /// <summary>
        /// 获取或设置读取附件文件事件
        /// </summary>
        public ReadAttachmentFileEventHandle OnReadAttachmentBody { get; set; }

        /// <summary>
        /// 获取或设置指示控件是否只读
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return m_ReadOnly;
            }
            set
            {
                // Equal values return early, so the label state is only touched on a real change.
                if (m_ReadOnly == value)
                    return;
                m_ReadOnly = value;
                // Read-only mode only disables the delete icon; opening and exporting stay
                // available.
                t_lbl_Delete.Enabled = !value;
            }
        }

        /// <summary>
        /// 获取或设置指示控件是否允许导出附件
        /// </summary>
        public bool AllowExportAttachment
        {
            get
            {
                return m_AllowExport;
            }
            set
            {
                if (m_AllowExport == value)
                    return;
                m_AllowExport = value;
                // The export icon is hidden rather than disabled when exporting is not allowed.
                t_lbl_Export.Visible = value;
            }
        }

        #endregion

        #region Event

        private void UAttachPanel_Load(object sender, EventArgs e)
        {
            // A null CurrentAttachment throws here, so the owner has to assign it before the
            // control loads.
            t_lbl_FileName.Text = CurrentAttachment.AttachName;
        }

        private void t_lbl_FileName_LinkClicked(object sender,
            LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // A caller-supplied handler replaces the built-in opening entirely, skipping both
                // the type check and the temp-file path.
                if (OnOpenAttachment != null)
                    OnOpenAttachment(CurrentAttachment);
                else
                {
                    if (CurrentAttachment.AttachType == AttachTypes.New)
                        OpenNewAttachment();
                    else
                        OpenExistAttachment();
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_lbl_Export_Click(object sender, EventArgs e)
        {
            try
            {
                // Drops the first character, taken to be the dot, so ".pdf" becomes "pdf" for the
                // filter text. An empty AttachExt throws here, and the catch shows that error.
                string strExt = CurrentAttachment.AttachExt.Remove(0, 1);
                SaveFileDialog fileDialog = new SaveFileDialog();
                fileDialog.RestoreDirectory = true;
                fileDialog.DefaultExt = CurrentAttachment.AttachExt;
                fileDialog.Filter = string.Format(ResourcesEx.H_063, strExt);
                if (fileDialog.ShowDialog() != DialogResult.OK)
                    return;
                if (CurrentAttachment.AttachType == AttachTypes.New)
                {
                    // A new attachment is still a file on disk, so it is copied, replacing any
                    // file already at the chosen path.
                    File.Copy(CurrentAttachment.AttachPath, fileDialog.FileName, true);
                }
                else
                {
                    // A failed write has already shown its warning, so the success message is
                    // skipped.
                    if (!ExportExistAttachment(fileDialog.FileName)) return;
                }
                UMessageBox.Enter(ResourcesEx.H_056);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_lbl_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                string strWaring = string.Format(ResourcesEx.H_054, CurrentAttachment.AttachName);
                if (UMessageBox.Ask(strWaring) != DialogResult.Yes)
                    return;
                // Removing the row is left to the handler, which receives this control so the
                // owner knows which row to drop.
                OnDeleteAttachment(this);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_lbl_Delete_MouseEnter(object sender, EventArgs e)
        {
            // Hover and leave swap between the current skin's hover and normal images; MouseLeave
            // restores the same image InitControlStyle sets.
            t_lbl_Delete.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.RemoveButton_Hover);
        }

        private void t_lbl_Delete_MouseLeave(object sender, EventArgs e)
        {
            t_lbl_Delete.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.RemoveButton_Normal); 
        }

        private void t_lbl_Export_MouseEnter(object sender, EventArgs e)
        {
            t_lbl_Export.Image =  SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.ExportButton_Hover); 
        }

        private void t_lbl_Export_MouseLeave(object sender, EventArgs e)
        {
            t_lbl_Export.Image =  SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.ExportButton_Normal);
        }

        #endregion

        #region Private Methods

        private void InitControlStyle()
        {
            // Background and icon images come from the skin active when the control is
            // constructed.
            this.BackColor = SkinStyleManage.CurrentSkin.CommonBackColor;
            t_lbl_Export.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.ExportButton_Normal);
            t_lbl_Delete.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.RemoveButton_Normal); 
        }

        private void OpenNewAttachment()
        {
            // A missing source file shows a message instead of throwing, so the click handler's
            // catch is not reached.
            if (!File.Exists(CurrentAttachment.AttachPath))
            {
                UMessageBox.Enter(ResourcesEx.H_055);
                return;
            }
            BRIRITOR.Common.IO.FileInfo.OpenFileWithOpenAs(CurrentAttachment.AttachPath);
        }

        private void OpenExistAttachment()
        {
            // The temp directory is created on demand before the first export into it.
            if (!Directory.Exists(UStyleConfig.TempDirectory))
                Directory.CreateDirectory(UStyleConfig.TempDirectory);
            string strAttachName = CurrentAttachment.AttachName;
            // Falls back to AttachId when the attachment has no name; if both are empty, or the
            // extension is empty, an exception is raised.
            if (string.IsNullOrEmpty(strAttachName))
                strAttachName = CurrentAttachment.AttachId;
            if (string.IsNullOrEmpty(strAttachName) ||
                string.IsNullOrEmpty(CurrentAttachment.AttachExt))
                throw new UStyleException(ResourcesEx.H_064, ExceptionType.PropertyNull);
            // Invalid characters are replaced, e.g. name "a/b" with ext ".txt" gives "a_b.txt".
            string fileName = ToFileName(strAttachName + CurrentAttachment.AttachExt);
            // Rejects names made only of dots and spaces, e.g. name " " with ext "." gives " .",
            // which trims to empty.
            if (fileName.Trim('.', ' ').Length == 0)
                throw new UStyleException(ResourcesEx.H_064, ExceptionType.PropertyNull);
            // Plain concatenation, so TempDirectory has to end with a path separator to land
            // inside that folder.
            string filePath = UStyleConfig.TempDirectory + fileName;
            // Nothing is opened when the write failed.
            if (!ExportExistAttachment(filePath)) return;
            BRIRITOR.Common.IO.FileInfo.OpenFileWithOpenAs(filePath);
        }

        private static string ToFileName(string name)
        {
            // Each character found in the platform's invalid-filename set becomes '_', so the
            // length never changes.
            char[] chars = name.ToCharArray();
            char[] invalid = Path.GetInvalidFileNameChars();
            for (int i = 0; i < chars.Length; i++)
            {
                if (Array.IndexOf(invalid, chars[i]) >= 0)
                    chars[i] = '_';
            }
            return new string(chars);
        }

        private bool ExportExistAttachment(string filePath)
        {
            // Body is used when present, and the reader delegate is called only when it is null. A
            // non-null empty Body is written as an empty file, while an empty result from the
            // reader throws.
            byte[] attachmentBody = CurrentAttachment.Body;
            if (attachmentBody == null)
            {
                if (OnReadAttachmentBody == null)
                    throw new UStyleException(
                        ExceptionType.DelegateNotInit,
                        "OnReadAttachmentBody needs to be initialized by user when " +
                        "attachment content is not set.");
                attachmentBody = OnReadAttachmentBody(CurrentAttachment);
                if (attachmentBody == null || attachmentBody.Length == 0)
                    throw new UStyleException(ResourcesEx.H_057, ExceptionType.NotFindInDB);
            }
            // Write failures show a warning and return false, so callers such as
            // OpenExistAttachment stop when the file could not be written.
            try
            {
                // FileMode.Create truncates an existing file, so reopening the same attachment
                // overwrites the previous temp copy.
                using (FileStream stream = new FileStream(
                    filePath, FileMode.Create, FileAccess.Write))
                {
                    stream.Write(attachmentBody, 0, attachmentBody.Length);
                }
            }
            catch (Exception)
            {
                UMessageBox.Waring(ResourcesEx.H_070);
                return false;
            }
            return true;
        }

        #endregion

        #region Component Designer

        /// <summary>
        /// Disposes the components container, which owns the tooltip, before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires every event handler, including Load, so handlers fire only after this has run in
        /// the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_lbl_FileName = new System.Windows.Forms.LinkLabel();
            this.t_lbl_Export = new System.Windows.Forms.Label();
            this.t_lbl_Delete = new System.Windows.Forms.Label();
            this.t_tip_Info = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // t_lbl_FileName
            // 
            this.t_lbl_FileName.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_FileName.LinkColor = System.Drawing.Color.Black;
            this.t_lbl_FileName.Location = new System.Drawing.Point(3, 4);
            this.t_lbl_FileName.Name = "t_lbl_FileName";
            this.t_lbl_FileName.Size = new System.Drawing.Size(236, 14);
            this.t_lbl_FileName.TabIndex = 0;
            this.t_lbl_FileName.TabStop = true;
            this.t_lbl_FileName.Text = "FileName";
            this.t_tip_Info.SetToolTip(this.t_lbl_FileName, "打开附件");
            this.t_lbl_FileName.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.t_lbl_FileName_LinkClicked);
            // 
            // t_lbl_Export
            // 
            this.t_lbl_Export.Location = new System.Drawing.Point(246, 3);
            this.t_lbl_Export.Name = "t_lbl_Export";
            this.t_lbl_Export.Size = new System.Drawing.Size(16, 16);
            this.t_lbl_Export.TabIndex = 1;
            this.t_tip_Info.SetToolTip(this.t_lbl_Export, "导出附件");
            this.t_lbl_Export.Click += new System.EventHandler(this.t_lbl_Export_Click);
            this.t_lbl_Export.MouseEnter += new System.EventHandler(this.t_lbl_Export_MouseEnter);
            this.t_lbl_Export.MouseLeave += new System.EventHandler(this.t_lbl_Export_MouseLeave);
            // 
            // t_lbl_Delete
            // 
            this.t_lbl_Delete.Location = new System.Drawing.Point(266, 3);
            this.t_lbl_Delete.Name = "t_lbl_Delete";
            this.t_lbl_Delete.Size = new System.Drawing.Size(16, 16);
            this.t_lbl_Delete.TabIndex = 2;
            this.t_tip_Info.SetToolTip(this.t_lbl_Delete, "删除附件");
            this.t_lbl_Delete.Click += new System.EventHandler(this.t_lbl_Delete_Click);
            this.t_lbl_Delete.MouseEnter += new System.EventHandler(this.t_lbl_Delete_MouseEnter);
            this.t_lbl_Delete.MouseLeave += new System.EventHandler(this.t_lbl_Delete_MouseLeave);
            // 
            // UAttachmentDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.t_lbl_Delete);
            this.Controls.Add(this.t_lbl_Export);
            this.Controls.Add(this.t_lbl_FileName);
            this.Name = "UAttachmentDetail";
            this.Size = new System.Drawing.Size(287, 21);
            this.Load += new System.EventHandler(this.UAttachPanel_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
