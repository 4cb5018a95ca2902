namespace BRIRITOR.CysaRel.Manage.SystemSetting.Links
{
    partial class FrmLinksInfo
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_pnl_Container = new BRIRITOR.UStyle.UPanel(this.components);
            this.SuspendLayout();
            // 
            // t_pnl_Container
            // 
            this.t_pnl_Container.AutoScroll = true;
            this.t_pnl_Container.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_pnl_Container.Location = new System.Drawing.Point(6, 38);
            this.t_pnl_Container.Name = "t_pnl_Container";
            this.t_pnl_Container.Size = new System.Drawing.Size(698, 445);
            this.t_pnl_Container.TabIndex = 0;
            // 
            // FrmLinksInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(710, 489);
            this.Controls.Add(this.t_pnl_Container);
            this.Name = "FrmLinksInfo";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "软件技术服务链接信息";
            this.Load += new System.EventHandler(this.FrmLinksInfo_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private BRIRITOR.UStyle.UPanel t_pnl_Container;
    }
}
