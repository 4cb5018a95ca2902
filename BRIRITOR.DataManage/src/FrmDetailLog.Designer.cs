namespace BRIRITOR.DataManage
{
    partial class FrmDetailLog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_txt_Content = new BRIRITOR.UStyle.UTextBox(this.components);
            this.SuspendLayout();
            // 
            // t_txt_Content
            // 
            this.t_txt_Content.BackColor = System.Drawing.Color.White;
            this.t_txt_Content.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_txt_Content.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_Content.Location = new System.Drawing.Point(12, 42);
            this.t_txt_Content.Multiline = true;
            this.t_txt_Content.Name = "t_txt_Content";
            this.t_txt_Content.ReadOnly = true;
            this.t_txt_Content.ReadOnlyColor = BRIRITOR.UStyle.Model.ReadOnlyColors.Unchanged;
            this.t_txt_Content.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.t_txt_Content.Size = new System.Drawing.Size(626, 407);
            this.t_txt_Content.TabIndex = 0;
            // 
            // FrmDetailLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(650, 461);
            this.Controls.Add(this.t_txt_Content);
            this.MaximizeBox = true;
            this.Name = "FrmDetailLog";
            this.Padding = new System.Windows.Forms.Padding(12, 42, 12, 12);
            this.Text = "日志详情";
            this.Shown += new System.EventHandler(this.FrmDetailLog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private BRIRITOR.UStyle.UTextBox t_txt_Content;
    }
}
