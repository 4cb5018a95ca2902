namespace BRIRITOR.DataManage
{
    partial class FrmMain
    {
        #region 【变量定义】
        private System.ComponentModel.IContainer components = null;

        private BRIRITOR.DataManage.UcManagePanel t_mp_BizOperate;

        /// <summary>
        /// 更多按钮
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip t_cms_More;

        /// <summary>
        /// 日志管理菜单
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem t_tsm_LogManage;

        /// <summary>
        /// 菜单之间的分割符
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;

        /// <summary>
        /// 设置菜单
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem t_tsm_Setting;

        /// <summary>
        /// 空间管理菜单
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem t_tsm_Space;
        #endregion
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_cms_More = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.t_tsm_LogManage = new System.Windows.Forms.ToolStripMenuItem();
            this.t_tsm_Space = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.t_tsm_Setting = new System.Windows.Forms.ToolStripMenuItem();
            this.t_mp_BizOperate = new BRIRITOR.DataManage.UcManagePanel();
            this.t_cms_More.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_cms_More
            // 
            this.t_cms_More.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.t_tsm_LogManage,
            this.t_tsm_Space,
            this.toolStripMenuItem3,
            this.t_tsm_Setting});
            this.t_cms_More.Name = "t_cms_Help";
            this.t_cms_More.Size = new System.Drawing.Size(125, 76);
            // 
            // t_tsm_LogManage
            // 
            this.t_tsm_LogManage.Name = "t_tsm_LogManage";
            this.t_tsm_LogManage.Size = new System.Drawing.Size(124, 22);
            this.t_tsm_LogManage.Text = "日志管理";
            this.t_tsm_LogManage.Click += new System.EventHandler(this.t_tsm_LogManage_Click);
            // 
            // t_tsm_Space
            // 
            this.t_tsm_Space.Name = "t_tsm_Space";
            this.t_tsm_Space.Size = new System.Drawing.Size(124, 22);
            this.t_tsm_Space.Text = "空间管理";
            this.t_tsm_Space.Click += new System.EventHandler(this.t_tsm_Space_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(121, 6);
            // 
            // t_tsm_Setting
            // 
            this.t_tsm_Setting.Name = "t_tsm_Setting";
            this.t_tsm_Setting.Size = new System.Drawing.Size(124, 22);
            this.t_tsm_Setting.Text = "系统设置";
            this.t_tsm_Setting.Click += new System.EventHandler(this.t_tsm_Setting_Click);
            // 
            // t_mp_BizOperate
            // 
            this.t_mp_BizOperate.BackColor = System.Drawing.Color.Transparent;
            this.t_mp_BizOperate.Location = new System.Drawing.Point(15, 138);
            this.t_mp_BizOperate.Name = "t_mp_BizOperate";
            this.t_mp_BizOperate.Size = new System.Drawing.Size(630, 281);
            this.t_mp_BizOperate.TabIndex = 4;
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CaptionHeight = 38;
            this.ClientSize = new System.Drawing.Size(660, 440);
            this.Controls.Add(this.t_mp_BizOperate);
            this.IsTitleCenter = false;
            this.Name = "FrmMain";
            this.ShowInTaskbar = false;
            this.Text = "天猫牛数据备份软件";
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmMain_KeyDown);
            this.t_cms_More.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
