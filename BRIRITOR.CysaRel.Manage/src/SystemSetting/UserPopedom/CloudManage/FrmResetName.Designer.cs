using System.Drawing;
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom.CloudManage
{
    partial class FrmResetName
    {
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
            this.t_gb_Info = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_txt_UserName = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_btn_Cancel = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Enter = new BRIRITOR.UStyle.UButton(this.components);
            this.t_pgp_Wait = new BRIRITOR.UStyle.UProgressPanel();
            this.t_gb_Info.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_gb_Info
            // 
            this.t_gb_Info.CaptionTextFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_gb_Info.Controls.Add(this.t_txt_UserName);
            this.t_gb_Info.Controls.Add(this.uLabel1);
            this.t_gb_Info.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.LineBorder;
            this.t_gb_Info.Location = new System.Drawing.Point(9, 41);
            this.t_gb_Info.Name = "t_gb_Info";
            this.t_gb_Info.Size = new System.Drawing.Size(294, 60);
            this.t_gb_Info.TabIndex = 0;
            this.t_gb_Info.TabStop = false;
            this.t_gb_Info.Text = "詳細資料";
            // 
            // t_txt_UserName
            // 
            this.t_txt_UserName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(235)))), ((int)(((byte)(205)))));
            this.t_txt_UserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_UserName.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_UserName.GoToNextControlByEnter = true;
            this.t_txt_UserName.Location = new System.Drawing.Point(100, 23);
            this.t_txt_UserName.MaxLength = 30;
            this.t_txt_UserName.MustInput = true;
            this.t_txt_UserName.Name = "t_txt_UserName";
            this.t_txt_UserName.Size = new System.Drawing.Size(164, 21);
            this.t_txt_UserName.TabIndex = 3;
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(29, 25);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(65, 12);
            this.uLabel1.TabIndex = 0;
            this.uLabel1.Text = "使用者姓名：";
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.t_btn_Cancel.Location = new System.Drawing.Point(238, 116);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Cancel.TabIndex = 23;
            this.t_btn_Cancel.Text = "取消(&C)";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // t_btn_Enter
            // 
            this.t_btn_Enter.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Enter.Location = new System.Drawing.Point(167, 116);
            this.t_btn_Enter.Name = "t_btn_Enter";
            this.t_btn_Enter.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Enter.TabIndex = 22;
            this.t_btn_Enter.Text = "確定(&O)";
            this.t_btn_Enter.UseVisualStyleBackColor = false;
            this.t_btn_Enter.Click += new System.EventHandler(this.t_btn_Enter_Click);
            // 
            // t_pgp_Wait
            // 
            this.t_pgp_Wait.AutoCenter = false;
            this.t_pgp_Wait.BackColor = System.Drawing.Color.White;
            this.t_pgp_Wait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_pgp_Wait.Description = "正在提交中，請稍等...";
            this.t_pgp_Wait.DescriptionFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_pgp_Wait.Location = new System.Drawing.Point(15, 41);
            this.t_pgp_Wait.MaximumSize = new System.Drawing.Size(600, 86);
            this.t_pgp_Wait.MinimumSize = new System.Drawing.Size(260, 64);
            this.t_pgp_Wait.Name = "t_pgp_Wait";
            this.t_pgp_Wait.Size = new System.Drawing.Size(288, 64);
            this.t_pgp_Wait.TabIndex = 25;
            this.t_pgp_Wait.Title = "";
            this.t_pgp_Wait.TitleFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_pgp_Wait.Visible = false;
            // 
            // FrmResetName
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 158);
            this.Controls.Add(this.t_pgp_Wait);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_Enter);
            this.Controls.Add(this.t_gb_Info);
            this.Name = "FrmResetName";
            this.Text = "修改使用者名";
            this.t_gb_Info.ResumeLayout(false);
            this.t_gb_Info.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private BRIRITOR.UStyle.UGroupBox t_gb_Info;
        private UStyle.ULabel uLabel1;
        private UStyle.UTextBox t_txt_UserName;
        private UStyle.UButton t_btn_Cancel;
        private UStyle.UButton t_btn_Enter;
        private UStyle.UProgressPanel t_pgp_Wait;
    }
}
