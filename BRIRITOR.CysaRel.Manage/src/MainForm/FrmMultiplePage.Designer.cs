namespace BRIRITOR.CysaRel.Manage.MainForm
{
    partial class FrmMultiplePage
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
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

        #region Windows Form Designer generated code

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_pl_Container = new BRIRITOR.UStyle.UPanel(this.components);
            this.SuspendLayout();
            // 
            // t_pl_Container
            // 
            this.t_pl_Container.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.t_pl_Container.Location = new System.Drawing.Point(1, 110);
            this.t_pl_Container.Name = "t_pl_Container";
            this.t_pl_Container.Size = new System.Drawing.Size(858, 489);
            this.t_pl_Container.TabIndex = 1;
            // 
            // FrmMultiplePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(860, 600);
            this.Controls.Add(this.t_pl_Container);
            this.Name = "FrmMultiplePage";
            this.Text = "FrmMultiplePage";
            this.Load += new System.EventHandler(this.FrmMultiplePage_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private BRIRITOR.UStyle.UPanel t_pl_Container;
    }
}
