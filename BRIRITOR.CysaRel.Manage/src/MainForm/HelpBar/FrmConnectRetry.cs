/*
 * Dialog that shows the ExceInfo text of the assigned MValidateResult and lets the user choose
 * between retrying and cancelling. Each button sets DialogResult to Retry or Cancel and then
 * closes the form, so the caller can read the choice afterwards. ValidateResult must be assigned
 * before the form loads, because the Load handler reads it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.Monitoring.Model.FlowControl;

namespace BRIRITOR.CysaRel.Manage.MainForm.HelpBar
{
    internal class FrmConnectRetry : BRIRITOR.UStyle.UBaseForm
    {
        #region Designer

        private BRIRITOR.UStyle.ULabel uLabel1;
        private System.ComponentModel.IContainer components;
        private BRIRITOR.UStyle.ULabel t_lbl_Info;
        private BRIRITOR.UStyle.UButton t_btn_Retry;
        private BRIRITOR.UStyle.UButton t_btn_Cancel;

        #endregion

        #region Properties

        public MValidateResult ValidateResult { get; set; }
        
        #endregion

        #region Methods

        public FrmConnectRetry()
        {
            this.components = null;
            this.InitializeComponent();
        }

        private void FrmConnectRetry_Load(object sender, EventArgs e)
        {
            this.t_lbl_Info.Text = ValidateResult.ExceInfo;
        }

        private void t_btn_Retry_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Retry;

            this.Close();
        }

        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            this.Close();
        }

        /// <summary>
        /// The components container owns the labels and buttons the designer creates, so disposing
        /// it releases them as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout is a fixed-size, centred form with no title-bar close button, which leaves
        /// Retry and Cancel as the dialog's exits.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmConnectRetry));
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_lbl_Info = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_btn_Retry = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Cancel = new BRIRITOR.UStyle.UButton(this.components);
            base.SuspendLayout();
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Image = (System.Drawing.Image)resources.GetObject("uLabel1.Image");
            this.uLabel1.Location = new System.Drawing.Point(0x19, 0x40);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(0x24, 0x24);
            this.uLabel1.TabIndex = 0;
            this.t_lbl_Info.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Info.Location = new System.Drawing.Point(0x56, 0x43);
            this.t_lbl_Info.Name = "t_lbl_Info";
            this.t_lbl_Info.Size = new System.Drawing.Size(0xd9, 0x28);
            this.t_lbl_Info.TabIndex = 1;
            this.t_btn_Retry.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Retry.Location = new System.Drawing.Point(0x59, 0x7c);
            this.t_btn_Retry.Name = "t_btn_Retry";
            this.t_btn_Retry.Size = new System.Drawing.Size(70, 0x17);
            this.t_btn_Retry.TabIndex = 2;
            this.t_btn_Retry.Text = "重试";
            this.t_btn_Retry.UseVisualStyleBackColor = false;
            this.t_btn_Retry.Click += new System.EventHandler(this.t_btn_Retry_Click);
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.Location = new System.Drawing.Point(170, 0x7c);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(70, 0x17);
            this.t_btn_Cancel.TabIndex = 3;
            this.t_btn_Cancel.Text = "取消";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.CanResize = false;
            base.ClientSize = new System.Drawing.Size(0x149, 0xa4);
            base.ControlBox = false;
            base.Controls.Add(this.t_btn_Cancel);
            base.Controls.Add(this.t_btn_Retry);
            base.Controls.Add(this.t_lbl_Info);
            base.Controls.Add(this.uLabel1);
            base.Name = "FrmConnectRetry";
            base.ShowIcon = false;
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "连接失败";
            this.Load += new System.EventHandler(this.FrmConnectRetry_Load);
            base.ResumeLayout(false);
        }
        #endregion
    }
}
