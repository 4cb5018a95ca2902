namespace BRIRITOR.CysaRel.Manage.BizPlugin
{
    partial class FrmPluginManage
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_tv_PluginSort = new BRIRITOR.UStyle.UTreeView(this.components);
            this.t_pl_Container = new BRIRITOR.UStyle.UPanel(this.components);
            this.SuspendLayout();
            // 
            // t_tv_PluginSort
            // 
            this.t_tv_PluginSort.BackColor = System.Drawing.Color.White;
            this.t_tv_PluginSort.FullRowSelect = true;
            this.t_tv_PluginSort.HideSelection = false;
            this.t_tv_PluginSort.ItemHeight = 24;
            this.t_tv_PluginSort.Location = new System.Drawing.Point(13, 50);
            this.t_tv_PluginSort.Name = "t_tv_PluginSort";
            this.t_tv_PluginSort.ShowLines = false;
            this.t_tv_PluginSort.Size = new System.Drawing.Size(197, 492);
            this.t_tv_PluginSort.TabIndex = 1;
            this.t_tv_PluginSort.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.t_tv_PluginSort_AfterSelect);
            // 
            // t_pl_Container
            // 
            this.t_pl_Container.BackColor = System.Drawing.Color.White;
            this.t_pl_Container.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_pl_Container.Location = new System.Drawing.Point(216, 50);
            this.t_pl_Container.Name = "t_pl_Container";
            this.t_pl_Container.Size = new System.Drawing.Size(590, 492);
            this.t_pl_Container.TabIndex = 2;
            // 
            // FrmPluginManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(820, 560);
            this.Controls.Add(this.t_pl_Container);
            this.Controls.Add(this.t_tv_PluginSort);
            this.Name = "FrmPluginManage";
            this.Text = "插件管理";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmPluginManage_FormClosing);
            this.Load += new System.EventHandler(this.FrmPluginManage_Load);
            this.ResumeLayout(false);
        }
        #endregion

        private BRIRITOR.UStyle.UTreeView t_tv_PluginSort;
        private BRIRITOR.UStyle.UPanel t_pl_Container;
    }
}
