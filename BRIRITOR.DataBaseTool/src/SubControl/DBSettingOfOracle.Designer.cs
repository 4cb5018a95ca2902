namespace BRIRITOR.DataBaseTool.SubControl
{
    partial class DBSettingOfOracle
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
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_txt_UserConnect = new BRIRITOR.UStyle.UTextBox(this.components);
            this.t_chk_UserConnect = new BRIRITOR.UStyle.UCheckBox(this.components);
            this.t_txt_Server = new BRIRITOR.UStyle.UTextBox(this.components);
            this.t_txt_Password = new BRIRITOR.UStyle.UTextBox(this.components);
            this.t_txt_Name = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel3 = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel2 = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.SuspendLayout();
            // 
            // t_txt_UserConnect
            // 
            this.t_txt_UserConnect.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_UserConnect.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_UserConnect.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_UserConnect.GoToNextControlByEnter = true;
            this.t_txt_UserConnect.Location = new System.Drawing.Point(95, 105);
            this.t_txt_UserConnect.Multiline = true;
            this.t_txt_UserConnect.Name = "t_txt_UserConnect";
            this.t_txt_UserConnect.ReadOnly = true;
            this.t_txt_UserConnect.Size = new System.Drawing.Size(202, 37);
            this.t_txt_UserConnect.TabIndex = 18;
            // 
            // t_chk_UserConnect
            // 
            this.t_chk_UserConnect.AutoSize = true;
            this.t_chk_UserConnect.BackColor = System.Drawing.Color.Transparent;
            this.t_chk_UserConnect.GoToNextControlByEnter = true;
            this.t_chk_UserConnect.Location = new System.Drawing.Point(95, 84);
            this.t_chk_UserConnect.Name = "t_chk_UserConnect";
            this.t_chk_UserConnect.ReadOnlyColor = BRIRITOR.UStyle.Model.ReadOnlyColors.Standard;
            this.t_chk_UserConnect.Size = new System.Drawing.Size(120, 16);
            this.t_chk_UserConnect.TabIndex = 17;
            this.t_chk_UserConnect.Text = "使用自定义连接";
            this.t_chk_UserConnect.UseVisualStyleBackColor = false;
            this.t_chk_UserConnect.CheckedChanged += new System.EventHandler(this.t_chk_UserConnect_CheckedChanged);
            // 
            // t_txt_Server
            // 
            this.t_txt_Server.BackColor = System.Drawing.Color.FromArgb(205, 235, 205);
            this.t_txt_Server.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Server.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_Server.GoToNextControlByEnter = true;
            this.t_txt_Server.Location = new System.Drawing.Point(95, 56);
            this.t_txt_Server.MustInput = true;
            this.t_txt_Server.Name = "t_txt_Server";
            this.t_txt_Server.Size = new System.Drawing.Size(202, 21);
            this.t_txt_Server.TabIndex = 16;
            // 
            // t_txt_Password
            // 
            this.t_txt_Password.BackColor = System.Drawing.Color.FromArgb(205, 235, 205);
            this.t_txt_Password.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Password.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_Password.GoToNextControlByEnter = true;
            this.t_txt_Password.Location = new System.Drawing.Point(95, 29);
            this.t_txt_Password.MustInput = true;
            this.t_txt_Password.Name = "t_txt_Password";
            this.t_txt_Password.Size = new System.Drawing.Size(202, 21);
            this.t_txt_Password.TabIndex = 15;
            this.t_txt_Password.UseSystemPasswordChar = true;
            // 
            // t_txt_Name
            // 
            this.t_txt_Name.BackColor = System.Drawing.Color.FromArgb(205, 235, 205);
            this.t_txt_Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Name.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_Name.GoToNextControlByEnter = true;
            this.t_txt_Name.Location = new System.Drawing.Point(95, 2);
            this.t_txt_Name.MustInput = true;
            this.t_txt_Name.Name = "t_txt_Name";
            this.t_txt_Name.Size = new System.Drawing.Size(202, 21);
            this.t_txt_Name.TabIndex = 14;
            // 
            // uLabel3
            // 
            this.uLabel3.AutoSize = true;
            this.uLabel3.BackColor = System.Drawing.Color.Transparent;
            this.uLabel3.Location = new System.Drawing.Point(60, 60);
            this.uLabel3.Name = "uLabel3";
            this.uLabel3.Size = new System.Drawing.Size(29, 12);
            this.uLabel3.TabIndex = 13;
            this.uLabel3.Text = "服务:";
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(60, 33);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new System.Drawing.Size(29, 12);
            this.uLabel2.TabIndex = 12;
            this.uLabel2.Text = "密码:";
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(48, 6);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(41, 12);
            this.uLabel1.TabIndex = 11;
            this.uLabel1.Text = "用户名:";
            // 
            // DBSettingOfOracle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_txt_UserConnect);
            this.Controls.Add(this.t_chk_UserConnect);
            this.Controls.Add(this.t_txt_Server);
            this.Controls.Add(this.t_txt_Password);
            this.Controls.Add(this.t_txt_Name);
            this.Controls.Add(this.uLabel3);
            this.Controls.Add(this.uLabel2);
            this.Controls.Add(this.uLabel1);
            this.Name = "DBSettingOfOracle";
            this.Size = new System.Drawing.Size(313, 205);
            this.Load += new System.EventHandler(this.DBSettingOfOracle_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BRIRITOR.UStyle.UTextBox t_txt_UserConnect;
        private BRIRITOR.UStyle.UCheckBox t_chk_UserConnect;
        private BRIRITOR.UStyle.UTextBox t_txt_Server;
        private BRIRITOR.UStyle.UTextBox t_txt_Password;
        private BRIRITOR.UStyle.UTextBox t_txt_Name;
        private BRIRITOR.UStyle.ULabel uLabel3;
        private BRIRITOR.UStyle.ULabel uLabel2;
        private BRIRITOR.UStyle.ULabel uLabel1;
    }
}
