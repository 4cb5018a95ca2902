namespace BRIRITOR.CysaRel.Manage.SystemSetting.Style
{
    partial class UecSubjectManage
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_tlp_Subjects = new BRIRITOR.UStyle.UTableLayoutPanel(this.components);
            this.SuspendLayout();
            // 
            // t_tlp_Subjects
            // 
            this.t_tlp_Subjects.ColumnCount = 3;
            this.t_tlp_Subjects.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.t_tlp_Subjects.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.t_tlp_Subjects.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.t_tlp_Subjects.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.t_tlp_Subjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_tlp_Subjects.Location = new System.Drawing.Point(0, 0);
            this.t_tlp_Subjects.Name = "SubjectsPanelName";
            this.t_tlp_Subjects.RowCount = 3;
            this.t_tlp_Subjects.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.t_tlp_Subjects.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.t_tlp_Subjects.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.t_tlp_Subjects.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.t_tlp_Subjects.Size = new System.Drawing.Size(657, 473);
            this.t_tlp_Subjects.TabIndex = 0;
            // 
            // UecSubjectManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_tlp_Subjects);
            this.Name = "SubjectManageName";
            this.Size = new System.Drawing.Size(657, 473);
            this.Load += new System.EventHandler(this.SkinManage_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private BRIRITOR.UStyle.UTableLayoutPanel t_tlp_Subjects;
    }
}
