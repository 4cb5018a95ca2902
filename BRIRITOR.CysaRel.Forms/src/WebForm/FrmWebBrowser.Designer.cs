namespace BRIRITOR.CysaRel.Forms.WebForm
{
    internal partial class FrmWebBrowser
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.t_uec_WebBrowser = new BRIRITOR.CysaRel.Forms.WebForm.UecWebBrowser();
            this.SuspendLayout();
            // 
            // t_uec_WebBrowser
            // 
            this.t_uec_WebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_uec_WebBrowser.Location = new System.Drawing.Point(6, 38);
            this.t_uec_WebBrowser.Name = "t_uec_WebBrowser";
            this.t_uec_WebBrowser.Size = new System.Drawing.Size(688, 456);
            this.t_uec_WebBrowser.TabIndex = 0;
            // 
            // FrmWebBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 500);
            this.Controls.Add(this.t_uec_WebBrowser);
            this.Name = "FrmWebBrowser";
            this.Text = "FrmWebBrowser";
            this.ResumeLayout(false);

        }

        #endregion

        private UecWebBrowser t_uec_WebBrowser;
    }
}
