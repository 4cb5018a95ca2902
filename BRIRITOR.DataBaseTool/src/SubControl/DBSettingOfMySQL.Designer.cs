namespace BRIRITOR.DataBaseTool.SubControl
{
    partial class DBSettingOfMySQL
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_txt_UserConnect = new BRIRITOR.UStyle.UTextBox(this.components);
            this.t_chk_UserConnect = new BRIRITOR.UStyle.UCheckBox(this.components);
            this.t_txt_Password = new BRIRITOR.UStyle.UTextBox(this.components);
            this.t_txt_UserName = new BRIRITOR.UStyle.UTextBox(this.components);
            this.t_txt_ServerName = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel4 = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel3 = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.SuspendLayout();
            // 
            // t_txt_UserConnect
            // 
            this.t_txt_UserConnect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.t_txt_UserConnect.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_UserConnect.DoubleByteControlMode = default(BRIRITOR.UStyle.Model.DoubleByteControlModes);
            this.t_txt_UserConnect.GoToNextControlByEnter = true;
            this.t_txt_UserConnect.Location = new System.Drawing.Point(95, 104);
            this.t_txt_UserConnect.Multiline = true;
            this.t_txt_UserConnect.Name = "t_txt_UserConnect";
            this.t_txt_UserConnect.ReadOnly = true;
            this.t_txt_UserConnect.Size = new System.Drawing.Size(202, 37);
            this.t_txt_UserConnect.TabIndex = 28;
            // 
            // t_chk_UserConnect
            // 
            this.t_chk_UserConnect.AutoSize = true;
            this.t_chk_UserConnect.BackColor = System.Drawing.Color.Transparent;
            this.t_chk_UserConnect.GoToNextControlByEnter = true;
            this.t_chk_UserConnect.Location = new System.Drawing.Point(95, 83);
            this.t_chk_UserConnect.Name = "t_chk_UserConnect";
            this.t_chk_UserConnect.ReadOnlyColor = default(BRIRITOR.UStyle.Model.ReadOnlyColors);
            this.t_chk_UserConnect.Size = new System.Drawing.Size(120, 16);
            this.t_chk_UserConnect.TabIndex = 27;
            this.t_chk_UserConnect.Text = "自定义连接字符串";
            this.t_chk_UserConnect.UseVisualStyleBackColor = false;
            this.t_chk_UserConnect.CheckedChanged += new System.EventHandler(this.t_chk_UserConnect_CheckedChanged);
            // 
            // t_txt_Password
            // 
            this.t_txt_Password.BackColor = System.Drawing.Color.White;
            this.t_txt_Password.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Password.DoubleByteControlMode = default(BRIRITOR.UStyle.Model.DoubleByteControlModes);
            this.t_txt_Password.GoToNextControlByEnter = true;
            this.t_txt_Password.Location = new System.Drawing.Point(95, 56);
            this.t_txt_Password.Name = "t_txt_Password";
            this.t_txt_Password.Size = new System.Drawing.Size(202, 21);
            this.t_txt_Password.TabIndex = 26;
            this.t_txt_Password.UseSystemPasswordChar = true;
            // 
            // t_txt_UserName
            // 
            this.t_txt_UserName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(235)))), ((int)(((byte)(205)))));
            this.t_txt_UserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_UserName.DoubleByteControlMode = default(BRIRITOR.UStyle.Model.DoubleByteControlModes);
            this.t_txt_UserName.GoToNextControlByEnter = true;
            this.t_txt_UserName.Location = new System.Drawing.Point(95, 29);
            this.t_txt_UserName.MustInput = true;
            this.t_txt_UserName.Name = "t_txt_UserName";
            this.t_txt_UserName.Size = new System.Drawing.Size(202, 21);
            this.t_txt_UserName.TabIndex = 25;
            // 
            // t_txt_ServerName
            // 
            this.t_txt_ServerName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(235)))), ((int)(((byte)(205)))));
            this.t_txt_ServerName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_ServerName.DoubleByteControlMode = default(BRIRITOR.UStyle.Model.DoubleByteControlModes);
            this.t_txt_ServerName.GoToNextControlByEnter = true;
            this.t_txt_ServerName.Location = new System.Drawing.Point(95, 2);
            this.t_txt_ServerName.MustInput = true;
            this.t_txt_ServerName.Name = "t_txt_ServerName";
            this.t_txt_ServerName.Size = new System.Drawing.Size(202, 21);
            this.t_txt_ServerName.TabIndex = 24;
            // 
            // uLabel4
            // 
            this.uLabel4.AutoSize = true;
            this.uLabel4.BackColor = System.Drawing.Color.Transparent;
            this.uLabel4.Location = new System.Drawing.Point(60, 60);
            this.uLabel4.Name = "uLabel4";
            this.uLabel4.Size = new System.Drawing.Size(29, 12);
            this.uLabel4.TabIndex = 23;
            this.uLabel4.Text = "密码:";
            // 
            // uLabel3
            // 
            this.uLabel3.AutoSize = true;
            this.uLabel3.BackColor = System.Drawing.Color.Transparent;
            this.uLabel3.Location = new System.Drawing.Point(36, 33);
            this.uLabel3.Name = "uLabel3";
            this.uLabel3.Size = new System.Drawing.Size(53, 12);
            this.uLabel3.TabIndex = 22;
            this.uLabel3.Text = "登录用户:";
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(24, 6);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(65, 12);
            this.uLabel1.TabIndex = 21;
            this.uLabel1.Text = "服务器名称:";
            // 
            // DBSettingOfMySQL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_txt_UserConnect);
            this.Controls.Add(this.t_chk_UserConnect);
            this.Controls.Add(this.t_txt_Password);
            this.Controls.Add(this.t_txt_UserName);
            this.Controls.Add(this.t_txt_ServerName);
            this.Controls.Add(this.uLabel4);
            this.Controls.Add(this.uLabel3);
            this.Controls.Add(this.uLabel1);
            this.Name = "DBSettingOfMySQL";
            this.Size = new System.Drawing.Size(313, 205);
            this.Load += new System.EventHandler(this.DBSettingOfMySQL_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BRIRITOR.UStyle.UTextBox t_txt_UserConnect;
        private BRIRITOR.UStyle.UCheckBox t_chk_UserConnect;
        private BRIRITOR.UStyle.UTextBox t_txt_Password;
        private BRIRITOR.UStyle.UTextBox t_txt_UserName;
        private BRIRITOR.UStyle.UTextBox t_txt_ServerName;
        private BRIRITOR.UStyle.ULabel uLabel4;
        private BRIRITOR.UStyle.ULabel uLabel3;
        private BRIRITOR.UStyle.ULabel uLabel1;
    }
}
