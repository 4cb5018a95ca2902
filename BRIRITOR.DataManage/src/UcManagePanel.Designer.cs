using BRIRITOR.DataManage.ExecPanel;

namespace BRIRITOR.DataManage
{
    partial class UcManagePanel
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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_lbl_Hint = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_btn_Recovery = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Backup = new BRIRITOR.UStyle.UButton(this.components);
            this.t_ep_ExecutePanel = new UcExecuteProcess();
            this.SuspendLayout();
            // 
            // t_lbl_Hint
            // 
            this.t_lbl_Hint.AutoSize = true;
            this.t_lbl_Hint.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Hint.ForeColor = System.Drawing.Color.Red;
            this.t_lbl_Hint.Location = new System.Drawing.Point(9, 268);
            this.t_lbl_Hint.Name = "";
            this.t_lbl_Hint.Size = new System.Drawing.Size(53, 12);
            this.t_lbl_Hint.TabIndex = 6;
            this.t_lbl_Hint.Text = "";
            this.t_lbl_Hint.Visible = false;
            // 
            // t_btn_Recovery
            // 
            this.t_btn_Recovery.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Recovery.Font = new System.Drawing.Font("", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_btn_Recovery.Image = global::BRIRITOR.DataManage.Properties.Resources.hf;
            this.t_btn_Recovery.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.t_btn_Recovery.ImageOffset = new System.Drawing.Point(22, 0);
            this.t_btn_Recovery.Location = new System.Drawing.Point(348, 152);
            this.t_btn_Recovery.Name = "";
            this.t_btn_Recovery.Size = new System.Drawing.Size(230, 100);
            this.t_btn_Recovery.TabIndex = 4;
            this.t_btn_Recovery.Text = "";
            this.t_btn_Recovery.UseVisualStyleBackColor = false;
            this.t_btn_Recovery.Click += new System.EventHandler(this.t_btn_Recovery_Click);
            // 
            // t_btn_Backup
            // 
            this.t_btn_Backup.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Backup.Font = new System.Drawing.Font("", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_btn_Backup.Image = global::BRIRITOR.DataManage.Properties.Resources.bf;
            this.t_btn_Backup.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.t_btn_Backup.ImageOffset = new System.Drawing.Point(22, 0);
            this.t_btn_Backup.Location = new System.Drawing.Point(54, 152);
            this.t_btn_Backup.Name = "";
            this.t_btn_Backup.Size = new System.Drawing.Size(230, 100);
            this.t_btn_Backup.TabIndex = 3;
            this.t_btn_Backup.Text = "";
            this.t_btn_Backup.UseVisualStyleBackColor = false;
            this.t_btn_Backup.Click += new System.EventHandler(this.t_btn_Backup_Click);
            // 
            // t_ep_ExecutePanel
            // 
            this.t_ep_ExecutePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_ep_ExecutePanel.Location = new System.Drawing.Point(0, 0);
            this.t_ep_ExecutePanel.Name = "";
            this.t_ep_ExecutePanel.Size = new System.Drawing.Size(620, 280);
            this.t_ep_ExecutePanel.TabIndex = 5;
            // 
            // UcManagePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_lbl_Hint);
            this.Controls.Add(this.t_btn_Recovery);
            this.Controls.Add(this.t_btn_Backup);
            this.Controls.Add(this.t_ep_ExecutePanel);
            this.Name = "";
            this.Size = new System.Drawing.Size(620, 280);
            this.Load += new System.EventHandler(this.UcManagePanel_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private BRIRITOR.UStyle.UButton t_btn_Recovery;
        private BRIRITOR.UStyle.UButton t_btn_Backup;
        private UcExecuteProcess t_ep_ExecutePanel;
        private BRIRITOR.UStyle.ULabel t_lbl_Hint;
    }
}
