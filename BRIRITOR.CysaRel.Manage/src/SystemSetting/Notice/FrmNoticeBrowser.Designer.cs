namespace BRIRITOR.CysaRel.Manage.SystemSetting.Notice
{
    partial class FrmNoticeBrowser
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
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.t_tsb_Refresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.t_tsl_Count = new System.Windows.Forms.ToolStripLabel();
            this.t_tsb_First = new System.Windows.Forms.ToolStripButton();
            this.t_tsb_Previous = new System.Windows.Forms.ToolStripButton();
            this.t_tsb_Next = new System.Windows.Forms.ToolStripButton();
            this.t_tsb_End = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.t_tsb_Close = new System.Windows.Forms.ToolStripButton();
            this.t_wb_Notice = new System.Windows.Forms.WebBrowser();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.t_tsb_Refresh,
            this.toolStripSeparator1,
            this.t_tsl_Count,
            this.t_tsb_First,
            this.t_tsb_Previous,
            this.t_tsb_Next,
            this.t_tsb_End,
            this.toolStripSeparator2,
            this.t_tsb_Close});
            this.toolStrip1.Location = new System.Drawing.Point(1, 36);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(758, 30);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // t_tsb_Refresh
            // 
            this.t_tsb_Refresh.Image = global::BRIRITOR.CysaRel.Manage.Properties.Resources.Refresh;
            this.t_tsb_Refresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_tsb_Refresh.Margin = new System.Windows.Forms.Padding(0, 4, 0, 5);
            this.t_tsb_Refresh.Name = "t_tsb_Refresh";
            this.t_tsb_Refresh.Size = new System.Drawing.Size(52, 21);
            this.t_tsb_Refresh.Text = "刷新";
            this.t_tsb_Refresh.Click += new System.EventHandler(this.t_tsb_Refresh_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 30);
            // 
            // t_tsl_Count
            // 
            this.t_tsl_Count.Margin = new System.Windows.Forms.Padding(0, 4, 0, 5);
            this.t_tsl_Count.Name = "t_tsl_Count";
            this.t_tsl_Count.Size = new System.Drawing.Size(63, 21);
            this.t_tsl_Count.Text = "第0条/共0条";
            // 
            // t_tsb_First
            // 
            this.t_tsb_First.Image = global::BRIRITOR.CysaRel.Manage.Properties.Resources.First;
            this.t_tsb_First.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_tsb_First.Margin = new System.Windows.Forms.Padding(0, 4, 0, 5);
            this.t_tsb_First.Name = "t_tsb_First";
            this.t_tsb_First.Size = new System.Drawing.Size(52, 21);
            this.t_tsb_First.Text = "首条";
            this.t_tsb_First.Click += new System.EventHandler(this.t_tsb_First_Click);
            // 
            // t_tsb_Previous
            // 
            this.t_tsb_Previous.Image = global::BRIRITOR.CysaRel.Manage.Properties.Resources.Previous;
            this.t_tsb_Previous.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_tsb_Previous.Margin = new System.Windows.Forms.Padding(0, 4, 0, 5);
            this.t_tsb_Previous.Name = "t_tsb_Previous";
            this.t_tsb_Previous.Size = new System.Drawing.Size(64, 21);
            this.t_tsb_Previous.Text = "上一条";
            this.t_tsb_Previous.Click += new System.EventHandler(this.t_tsb_Previous_Click);
            // 
            // t_tsb_Next
            // 
            this.t_tsb_Next.Image = global::BRIRITOR.CysaRel.Manage.Properties.Resources.Next;
            this.t_tsb_Next.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_tsb_Next.Margin = new System.Windows.Forms.Padding(0, 4, 0, 5);
            this.t_tsb_Next.Name = "t_tsb_Next";
            this.t_tsb_Next.Size = new System.Drawing.Size(64, 21);
            this.t_tsb_Next.Text = "下一条";
            this.t_tsb_Next.Click += new System.EventHandler(this.t_tsb_Next_Click);
            // 
            // t_tsb_End
            // 
            this.t_tsb_End.Image = global::BRIRITOR.CysaRel.Manage.Properties.Resources.End;
            this.t_tsb_End.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_tsb_End.Margin = new System.Windows.Forms.Padding(0, 4, 0, 5);
            this.t_tsb_End.Name = "t_tsb_End";
            this.t_tsb_End.Size = new System.Drawing.Size(52, 21);
            this.t_tsb_End.Text = "末条";
            this.t_tsb_End.Click += new System.EventHandler(this.t_tsb_End_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 30);
            // 
            // t_tsb_Close
            // 
            this.t_tsb_Close.Image = global::BRIRITOR.CysaRel.Manage.Properties.Resources.Close;
            this.t_tsb_Close.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_tsb_Close.Margin = new System.Windows.Forms.Padding(0, 4, 0, 5);
            this.t_tsb_Close.Name = "t_tsb_Close";
            this.t_tsb_Close.Size = new System.Drawing.Size(52, 21);
            this.t_tsb_Close.Text = "关闭";
            this.t_tsb_Close.Click += new System.EventHandler(this.t_tsb_Close_Click);
            // 
            // t_wb_Notice
            // 
            this.t_wb_Notice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_wb_Notice.IsWebBrowserContextMenuEnabled = false;
            this.t_wb_Notice.Location = new System.Drawing.Point(1, 66);
            this.t_wb_Notice.MinimumSize = new System.Drawing.Size(20, 20);
            this.t_wb_Notice.Name = "t_wb_Notice";
            this.t_wb_Notice.Size = new System.Drawing.Size(758, 493);
            this.t_wb_Notice.TabIndex = 1;
            this.t_wb_Notice.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.t_wb_Notice_DocumentCompleted);
            // 
            // FrmNoticeBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 560);
            this.Controls.Add(this.t_wb_Notice);
            this.Controls.Add(this.toolStrip1);
            this.Name = "FrmNoticeBrowser";
            this.Padding = new System.Windows.Forms.Padding(1, 36, 1, 1);
            this.Text = "公告浏览";
            this.Shown += new System.EventHandler(this.FrmNoticeBrowser_Shown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.WebBrowser t_wb_Notice;
        private System.Windows.Forms.ToolStripButton t_tsb_Refresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel t_tsl_Count;
        private System.Windows.Forms.ToolStripButton t_tsb_First;
        private System.Windows.Forms.ToolStripButton t_tsb_Previous;
        private System.Windows.Forms.ToolStripButton t_tsb_Next;
        private System.Windows.Forms.ToolStripButton t_tsb_End;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton t_tsb_Close;
    }
}
