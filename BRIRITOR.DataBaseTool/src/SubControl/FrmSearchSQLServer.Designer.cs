namespace BRIRITOR.DataBaseTool.SubControl
{
    partial class FrmSearchSQLServer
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSearchSQLServer));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("");
            this.t_tab_Server = new BRIRITOR.UStyle.UTabControl(this.components);
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.t_tv_LocalServer = new BRIRITOR.UStyle.UTreeView(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.t_tv_NetServer = new BRIRITOR.UStyle.UTreeView(this.components);
            this.uLabel2 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_btn_Cancel = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_OK = new BRIRITOR.UStyle.UButton(this.components);
            this.t_tab_Server.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_tab_Server
            // 
            this.t_tab_Server.Controls.Add(this.tabPage1);
            this.t_tab_Server.Controls.Add(this.tabPage2);
            this.t_tab_Server.Location = new System.Drawing.Point(12, 47);
            this.t_tab_Server.Name = "t_tab_Server";
            this.t_tab_Server.SelectedIndex = 0;
            this.t_tab_Server.Size = new System.Drawing.Size(419, 328);
            this.t_tab_Server.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.t_tv_LocalServer);
            this.tabPage1.Controls.Add(this.uLabel1);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(411, 298);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // t_tv_LocalServer
            // 
            this.t_tv_LocalServer.BackColor = System.Drawing.Color.White;
            this.t_tv_LocalServer.HideSelection = false;
            this.t_tv_LocalServer.ImageIndex = 0;
            this.t_tv_LocalServer.ImageList = this.imageList1;
            this.t_tv_LocalServer.ItemHeight = 18;
            this.t_tv_LocalServer.Location = new System.Drawing.Point(15, 36);
            this.t_tv_LocalServer.Name = "t_tv_LocalServer";
            this.t_tv_LocalServer.SelectedImageIndex = 0;
            this.t_tv_LocalServer.Size = new System.Drawing.Size(381, 248);
            this.t_tv_LocalServer.TabIndex = 1;
            this.t_tv_LocalServer.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.t_tv_LocalServer_MouseDoubleClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(13, 12);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(125, 12);
            this.uLabel1.TabIndex = 0;
            this.uLabel1.Text = "";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.t_tv_NetServer);
            this.tabPage2.Controls.Add(this.uLabel2);
            this.tabPage2.Location = new System.Drawing.Point(4, 26);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(411, 298);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // t_tv_NetServer
            // 
            this.t_tv_NetServer.BackColor = System.Drawing.Color.White;
            this.t_tv_NetServer.HideSelection = false;
            this.t_tv_NetServer.ImageIndex = 0;
            this.t_tv_NetServer.ImageList = this.imageList1;
            this.t_tv_NetServer.ItemHeight = 18;
            this.t_tv_NetServer.Location = new System.Drawing.Point(15, 36);
            this.t_tv_NetServer.Name = "t_tv_NetServer";
            treeNode1.Name = "";
            treeNode1.Tag = "nothing";
            treeNode1.Text = "";
            this.t_tv_NetServer.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.t_tv_NetServer.SelectedImageIndex = 0;
            this.t_tv_NetServer.Size = new System.Drawing.Size(381, 248);
            this.t_tv_NetServer.TabIndex = 2;
            this.t_tv_NetServer.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.t_tv_NetServer_MouseDoubleClick);
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(13, 12);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new System.Drawing.Size(149, 12);
            this.uLabel2.TabIndex = 1;
            this.uLabel2.Text = "";
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Cancel.Location = new System.Drawing.Point(361, 385);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(70, 23);
            this.t_btn_Cancel.TabIndex = 11;
            this.t_btn_Cancel.Text = "";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // t_btn_OK
            // 
            this.t_btn_OK.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_OK.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_OK.Location = new System.Drawing.Point(285, 385);
            this.t_btn_OK.Name = "t_btn_OK";
            this.t_btn_OK.Size = new System.Drawing.Size(70, 23);
            this.t_btn_OK.TabIndex = 10;
            this.t_btn_OK.Text = "";
            this.t_btn_OK.UseVisualStyleBackColor = false;
            this.t_btn_OK.Click += new System.EventHandler(this.t_btn_OK_Click);
            // 
            // FrmSearchSQLServer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(443, 421);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_OK);
            this.Controls.Add(this.t_tab_Server);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSearchSQLServer";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.Shown += new System.EventHandler(this.FrmSearchSQLServer_Shown);
            this.t_tab_Server.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private BRIRITOR.UStyle.UTabControl t_tab_Server;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private BRIRITOR.UStyle.UButton t_btn_Cancel;
        private BRIRITOR.UStyle.UButton t_btn_OK;
        private BRIRITOR.UStyle.ULabel uLabel1;
        private BRIRITOR.UStyle.ULabel uLabel2;
        private BRIRITOR.UStyle.UTreeView t_tv_LocalServer;
        private BRIRITOR.UStyle.UTreeView t_tv_NetServer;
        private System.Windows.Forms.ImageList imageList1;
    }
}
