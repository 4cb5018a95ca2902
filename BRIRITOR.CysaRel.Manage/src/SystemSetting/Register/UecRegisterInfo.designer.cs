using System;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.Register
{
    partial class UecRegisterInfo : UUserControl
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            this.t_grp_UserInfo = new UGroupBox(this.components);
            this.t_pl_Other = new UPanel(this.components);
            this.uLabel14 = new ULabel(this.components);
            this.t_txt_ChargeMode = new UTextBox(this.components);
            this.uLabel11 = new ULabel(this.components);
            this.t_txt_ExpirationDate = new UTextBox(this.components);
            this.uLabel13 = new ULabel(this.components);
            this.t_txt_AreaCode = new UTextBox(this.components);
            this.t_txt_OrgCode = new UTextBox(this.components);
            this.uLabel4 = new ULabel(this.components);
            this.t_txt_Email = new UTextBox(this.components);
            this.uLabel5 = new ULabel(this.components);
            this.uLabel6 = new ULabel(this.components);
            this.t_txt_Remark = new UTextBox(this.components);
            this.t_txt_Linkman = new UTextBox(this.components);
            this.uLabel10 = new ULabel(this.components);
            this.uLabel7 = new ULabel(this.components);
            this.t_txt_Address = new UTextBox(this.components);
            this.t_txt_Tel = new UTextBox(this.components);
            this.uLabel9 = new ULabel(this.components);
            this.uLabel8 = new ULabel(this.components);
            this.t_txt_Fax = new UTextBox(this.components);
            this.t_pl_Main = new UPanel(this.components);
            this.t_txt_Account = new UTextBox(this.components);
            this.uLabel1 = new ULabel(this.components);
            this.t_lbl_CName = new ULabel(this.components);
            this.t_txt_CName = new UTextBox(this.components);
            this.uLabel3 = new ULabel(this.components);
            this.t_txt_EName = new UTextBox(this.components);
            this.t_pl_ClientId = new UPanel(this.components);
            this.t_txt_TechRegCode = new UTextBox(this.components);
            this.t_lbl_ClientId = new ULabel(this.components);
            this.t_txt_Date = new UTextBox(this.components);
            this.uLabel12 = new ULabel(this.components);
            this.uLabel2 = new ULabel(this.components);
            this.t_txt_ActivateDate = new UTextBox(this.components);
            this.t_grp_UserInfo.SuspendLayout();
            this.t_pl_Other.SuspendLayout();
            this.t_pl_Main.SuspendLayout();
            this.t_pl_ClientId.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_grp_UserInfo
            // 
            this.t_grp_UserInfo.CaptionTextFont = new System.Drawing.Font(Properties.Resources.H_556, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_grp_UserInfo.Controls.Add(this.t_pl_Other);
            this.t_grp_UserInfo.Controls.Add(this.t_pl_Main);
            this.t_grp_UserInfo.Controls.Add(this.t_pl_ClientId);
            this.t_grp_UserInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.t_grp_UserInfo.DrawType = UGroupBoxDrawTypes.LineBorder;
            this.t_grp_UserInfo.Location = new System.Drawing.Point(0, 0);
            this.t_grp_UserInfo.Name = Properties.Resources.H_11722;
            this.t_grp_UserInfo.Size = new System.Drawing.Size(697, 437);
            this.t_grp_UserInfo.TabIndex = 19;
            this.t_grp_UserInfo.TabStop = false;
            this.t_grp_UserInfo.Text = Properties.Resources.H_13626;
            // 
            // t_pl_Other
            // 
            this.t_pl_Other.Controls.Add(this.uLabel14);
            this.t_pl_Other.Controls.Add(this.t_txt_ChargeMode);
            this.t_pl_Other.Controls.Add(this.uLabel11);
            this.t_pl_Other.Controls.Add(this.t_txt_ExpirationDate);
            this.t_pl_Other.Controls.Add(this.uLabel13);
            this.t_pl_Other.Controls.Add(this.t_txt_AreaCode);
            this.t_pl_Other.Controls.Add(this.t_txt_OrgCode);
            this.t_pl_Other.Controls.Add(this.uLabel4);
            this.t_pl_Other.Controls.Add(this.t_txt_Email);
            this.t_pl_Other.Controls.Add(this.uLabel5);
            this.t_pl_Other.Controls.Add(this.uLabel6);
            this.t_pl_Other.Controls.Add(this.t_txt_Remark);
            this.t_pl_Other.Controls.Add(this.t_txt_Linkman);
            this.t_pl_Other.Controls.Add(this.uLabel10);
            this.t_pl_Other.Controls.Add(this.uLabel7);
            this.t_pl_Other.Controls.Add(this.t_txt_Address);
            this.t_pl_Other.Controls.Add(this.t_txt_Tel);
            this.t_pl_Other.Controls.Add(this.uLabel9);
            this.t_pl_Other.Controls.Add(this.uLabel8);
            this.t_pl_Other.Controls.Add(this.t_txt_Fax);
            this.t_pl_Other.Dock = System.Windows.Forms.DockStyle.Top;
            this.t_pl_Other.Location = new System.Drawing.Point(3, 132);
            this.t_pl_Other.Name = Properties.Resources.H_13638;
            this.t_pl_Other.Size = new System.Drawing.Size(691, 294);
            this.t_pl_Other.TabIndex = 28;
            // 
            // uLabel14
            // 
            this.uLabel14.AutoSize = true;
            this.uLabel14.BackColor = System.Drawing.Color.Transparent;
            this.uLabel14.Location = new System.Drawing.Point(61, 8);
            this.uLabel14.Name = Properties.Resources.H_13662;
            this.uLabel14.Size = new System.Drawing.Size(53, 12);
            this.uLabel14.TabIndex = 35;
            this.uLabel14.Text = Properties.Resources.H_13682;
            // 
            // t_txt_ChargeMode
            // 
            this.t_txt_ChargeMode.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_ChargeMode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_ChargeMode.DoubleByteControlMode = DoubleByteControlModes.None;
            this.t_txt_ChargeMode.GoToNextControlByEnter = true;
            this.t_txt_ChargeMode.Location = new System.Drawing.Point(120, 4);
            this.t_txt_ChargeMode.MustInput = true;
            this.t_txt_ChargeMode.Name = Properties.Resources.H_13694;
            this.t_txt_ChargeMode.ReadOnly = true;
            this.t_txt_ChargeMode.Size = new System.Drawing.Size(172, 21);
            this.t_txt_ChargeMode.TabIndex = 8;
            // 
            // uLabel11
            // 
            this.uLabel11.AutoSize = true;
            this.uLabel11.BackColor = System.Drawing.Color.Transparent;
            this.uLabel11.Location = new System.Drawing.Point(61, 35);
            this.uLabel11.Name = Properties.Resources.H_13730;
            this.uLabel11.Size = new System.Drawing.Size(53, 12);
            this.uLabel11.TabIndex = 31;
            this.uLabel11.Text = Properties.Resources.H_13750;
            // 
            // t_txt_ExpirationDate
            // 
            this.t_txt_ExpirationDate.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_ExpirationDate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_ExpirationDate.DoubleByteControlMode = DoubleByteControlModes.None;
            this.t_txt_ExpirationDate.GoToNextControlByEnter = true;
            this.t_txt_ExpirationDate.Location = new System.Drawing.Point(402, 4);
            this.t_txt_ExpirationDate.MustInput = true;
            this.t_txt_ExpirationDate.Name = Properties.Resources.H_13762;
            this.t_txt_ExpirationDate.ReadOnly = true;
            this.t_txt_ExpirationDate.Size = new System.Drawing.Size(172, 21);
            this.t_txt_ExpirationDate.TabIndex = 10;
            // 
            // uLabel13
            // 
            this.uLabel13.AutoSize = true;
            this.uLabel13.BackColor = System.Drawing.Color.Transparent;
            this.uLabel13.Location = new System.Drawing.Point(343, 35);
            this.uLabel13.Name = Properties.Resources.H_13806;
            this.uLabel13.Size = new System.Drawing.Size(53, 12);
            this.uLabel13.TabIndex = 33;
            this.uLabel13.Text = Properties.Resources.H_13826;
            // 
            // t_txt_AreaCode
            // 
            this.t_txt_AreaCode.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_AreaCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_AreaCode.DoubleByteControlMode = DoubleByteControlModes.None;
            this.t_txt_AreaCode.GoToNextControlByEnter = true;
            this.t_txt_AreaCode.Location = new System.Drawing.Point(120, 31);
            this.t_txt_AreaCode.MustInput = true;
            this.t_txt_AreaCode.Name = Properties.Resources.H_13838;
            this.t_txt_AreaCode.ReadOnly = true;
            this.t_txt_AreaCode.Size = new System.Drawing.Size(172, 21);
            this.t_txt_AreaCode.TabIndex = 12;
            // 
            // t_txt_OrgCode
            // 
            this.t_txt_OrgCode.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_OrgCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_OrgCode.DoubleByteControlMode = DoubleByteControlModes.None;
            this.t_txt_OrgCode.GoToNextControlByEnter = true;
            this.t_txt_OrgCode.Location = new System.Drawing.Point(402, 31);
            this.t_txt_OrgCode.MustInput = true;
            this.t_txt_OrgCode.Name = Properties.Resources.H_13870;
            this.t_txt_OrgCode.ReadOnly = true;
            this.t_txt_OrgCode.Size = new System.Drawing.Size(172, 21);
            this.t_txt_OrgCode.TabIndex = 14;
            // 
            // uLabel4
            // 
            this.uLabel4.AutoSize = true;
            this.uLabel4.BackColor = System.Drawing.Color.Transparent;
            this.uLabel4.Location = new System.Drawing.Point(343, 8);
            this.uLabel4.Name = Properties.Resources.H_9904;
            this.uLabel4.Size = new System.Drawing.Size(53, 12);
            this.uLabel4.TabIndex = 29;
            this.uLabel4.Text = Properties.Resources.H_13900;
            // 
            // t_txt_Email
            // 
            this.t_txt_Email.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_Email.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Email.DoubleByteControlMode = DoubleByteControlModes.None;
            this.t_txt_Email.GoToNextControlByEnter = true;
            this.t_txt_Email.Location = new System.Drawing.Point(120, 112);
            this.t_txt_Email.MustInput = true;
            this.t_txt_Email.Name = Properties.Resources.H_13912;
            this.t_txt_Email.ReadOnly = true;
            this.t_txt_Email.Size = new System.Drawing.Size(454, 21);
            this.t_txt_Email.TabIndex = 20;
            // 
            // uLabel5
            // 
            this.uLabel5.AutoSize = true;
            this.uLabel5.BackColor = System.Drawing.Color.Transparent;
            this.uLabel5.Location = new System.Drawing.Point(61, 62);
            this.uLabel5.Name = Properties.Resources.H_12132;
            this.uLabel5.Size = new System.Drawing.Size(53, 12);
            this.uLabel5.TabIndex = 11;
            this.uLabel5.Text = Properties.Resources.H_13938;
            // 
            // uLabel6
            // 
            this.uLabel6.AutoSize = true;
            this.uLabel6.BackColor = System.Drawing.Color.Transparent;
            this.uLabel6.Location = new System.Drawing.Point(61, 141);
            this.uLabel6.Name = Properties.Resources.H_12066;
            this.uLabel6.Size = new System.Drawing.Size(53, 12);
            this.uLabel6.TabIndex = 13;
            this.uLabel6.Text = Properties.Resources.H_13952;
            // 
            // t_txt_Remark
            // 
            this.t_txt_Remark.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_Remark.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Remark.DoubleByteControlMode = DoubleByteControlModes.None;
            this.t_txt_Remark.GoToNextControlByEnter = true;
            this.t_txt_Remark.Location = new System.Drawing.Point(133, 223);
            this.t_txt_Remark.Multiline = true;
            this.t_txt_Remark.MustInput = true;
            this.t_txt_Remark.Name = Properties.Resources.H_9742;
            this.t_txt_Remark.ReadOnly = true;
            this.t_txt_Remark.Size = new System.Drawing.Size(454, 68);
            this.t_txt_Remark.TabIndex = 30;
            this.t_txt_Remark.Visible = false;
            // 
            // t_txt_Linkman
            // 
            this.t_txt_Linkman.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_Linkman.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Linkman.DoubleByteControlMode = DoubleByteControlModes.None;
            this.t_txt_Linkman.GoToNextControlByEnter = true;
            this.t_txt_Linkman.Location = new System.Drawing.Point(120, 58);
            this.t_txt_Linkman.MustInput = true;
            this.t_txt_Linkman.Name = Properties.Resources.H_13968;
            this.t_txt_Linkman.ReadOnly = true;
            this.t_txt_Linkman.Size = new System.Drawing.Size(172, 21);
            this.t_txt_Linkman.TabIndex = 22;
            // 
            // uLabel10
            // 
            this.uLabel10.AutoSize = true;
            this.uLabel10.BackColor = System.Drawing.Color.Transparent;
            this.uLabel10.Location = new System.Drawing.Point(98, 226);
            this.uLabel10.Name = Properties.Resources.H_11836;
            this.uLabel10.Size = new System.Drawing.Size(29, 12);
            this.uLabel10.TabIndex = 21;
            this.uLabel10.Text = Properties.Resources.H_10240;
            this.uLabel10.Visible = false;
            // 
            // uLabel7
            // 
            this.uLabel7.AutoSize = true;
            this.uLabel7.BackColor = System.Drawing.Color.Transparent;
            this.uLabel7.Location = new System.Drawing.Point(343, 62);
            this.uLabel7.Name = Properties.Resources.H_12036;
            this.uLabel7.Size = new System.Drawing.Size(53, 12);
            this.uLabel7.TabIndex = 15;
            this.uLabel7.Text = Properties.Resources.H_13998;
            // 
            // t_txt_Address
            // 
            this.t_txt_Address.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_Address.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Address.DoubleByteControlMode = DoubleByteControlModes.None;
            this.t_txt_Address.GoToNextControlByEnter = true;
            this.t_txt_Address.Location = new System.Drawing.Point(120, 139);
            this.t_txt_Address.MustInput = true;
            this.t_txt_Address.Name = Properties.Resources.H_14014;
            this.t_txt_Address.ReadOnly = true;
            this.t_txt_Address.Size = new System.Drawing.Size(454, 21);
            this.t_txt_Address.TabIndex = 28;
            // 
            // t_txt_Tel
            // 
            this.t_txt_Tel.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_Tel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Tel.DoubleByteControlMode = DoubleByteControlModes.None;
            this.t_txt_Tel.GoToNextControlByEnter = true;
            this.t_txt_Tel.Location = new System.Drawing.Point(402, 58);
            this.t_txt_Tel.MustInput = true;
            this.t_txt_Tel.Name = Properties.Resources.H_14044;
            this.t_txt_Tel.ReadOnly = true;
            this.t_txt_Tel.Size = new System.Drawing.Size(172, 21);
            this.t_txt_Tel.TabIndex = 24;
            // 
            // uLabel9
            // 
            this.uLabel9.AutoSize = true;
            this.uLabel9.BackColor = System.Drawing.Color.Transparent;
            this.uLabel9.Location = new System.Drawing.Point(61, 114);
            this.uLabel9.Name = Properties.Resources.H_11868;
            this.uLabel9.Size = new System.Drawing.Size(53, 12);
            this.uLabel9.TabIndex = 19;
            this.uLabel9.Text = Properties.Resources.H_14066;
            // 
            // uLabel8
            // 
            this.uLabel8.AutoSize = true;
            this.uLabel8.BackColor = System.Drawing.Color.Transparent;
            this.uLabel8.Location = new System.Drawing.Point(61, 87);
            this.uLabel8.Name = Properties.Resources.H_11972;
            this.uLabel8.Size = new System.Drawing.Size(53, 12);
            this.uLabel8.TabIndex = 17;
            this.uLabel8.Text = Properties.Resources.H_14082;
            // 
            // t_txt_Fax
            // 
            this.t_txt_Fax.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_Fax.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Fax.DoubleByteControlMode = DoubleByteControlModes.None;
            this.t_txt_Fax.GoToNextControlByEnter = true;
            this.t_txt_Fax.Location = new System.Drawing.Point(120, 85);
            this.t_txt_Fax.MustInput = true;
            this.t_txt_Fax.Name = Properties.Resources.H_14098;
            this.t_txt_Fax.ReadOnly = true;
            this.t_txt_Fax.Size = new System.Drawing.Size(454, 21);
            this.t_txt_Fax.TabIndex = 26;
            // 
            // t_pl_Main
            // 
            this.t_pl_Main.Controls.Add(this.t_txt_Account);
            this.t_pl_Main.Controls.Add(this.uLabel1);
            this.t_pl_Main.Controls.Add(this.t_lbl_CName);
            this.t_pl_Main.Controls.Add(this.t_txt_CName);
            this.t_pl_Main.Controls.Add(this.uLabel3);
            this.t_pl_Main.Controls.Add(this.t_txt_EName);
            this.t_pl_Main.Dock = System.Windows.Forms.DockStyle.Top;
            this.t_pl_Main.Location = new System.Drawing.Point(3, 50);
            this.t_pl_Main.Name = Properties.Resources.H_14120;
            this.t_pl_Main.Size = new System.Drawing.Size(691, 82);
            this.t_pl_Main.TabIndex = 27;
            // 
            // t_txt_Account
            // 
            this.t_txt_Account.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_Account.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Account.DoubleByteControlMode = DoubleByteControlModes.None;
            this.t_txt_Account.GoToNextControlByEnter = true;
            this.t_txt_Account.Location = new System.Drawing.Point(120, 4);
            this.t_txt_Account.MustInput = true;
            this.t_txt_Account.Name = Properties.Resources.H_9164;
            this.t_txt_Account.ReadOnly = true;
            this.t_txt_Account.Size = new System.Drawing.Size(172, 21);
            this.t_txt_Account.TabIndex = 2;
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(61, 8);
            this.uLabel1.Name = Properties.Resources.H_700;
            this.uLabel1.Size = new System.Drawing.Size(53, 12);
            this.uLabel1.TabIndex = 3;
            this.uLabel1.Text = Properties.Resources.H_11856;
            // 
            // t_lbl_CName
            // 
            this.t_lbl_CName.AutoSize = true;
            this.t_lbl_CName.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_CName.Location = new System.Drawing.Point(61, 33);
            this.t_lbl_CName.Name = Properties.Resources.H_14142;
            this.t_lbl_CName.Size = new System.Drawing.Size(53, 12);
            this.t_lbl_CName.TabIndex = 5;
            this.t_lbl_CName.Text = Properties.Resources.H_14168;
            // 
            // t_txt_CName
            // 
            this.t_txt_CName.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_CName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_CName.DoubleByteControlMode = DoubleByteControlModes.None;
            this.t_txt_CName.GoToNextControlByEnter = true;
            this.t_txt_CName.Location = new System.Drawing.Point(120, 31);
            this.t_txt_CName.MustInput = true;
            this.t_txt_CName.Name = Properties.Resources.H_14180;
            this.t_txt_CName.ReadOnly = true;
            this.t_txt_CName.Size = new System.Drawing.Size(454, 21);
            this.t_txt_CName.TabIndex = 4;
            // 
            // uLabel3
            // 
            this.uLabel3.AutoSize = true;
            this.uLabel3.BackColor = System.Drawing.Color.Transparent;
            this.uLabel3.Location = new System.Drawing.Point(61, 60);
            this.uLabel3.Name = Properties.Resources.H_9122;
            this.uLabel3.Size = new System.Drawing.Size(53, 12);
            this.uLabel3.TabIndex = 7;
            this.uLabel3.Text = Properties.Resources.H_14206;
            // 
            // t_txt_EName
            // 
            this.t_txt_EName.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_EName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_EName.DoubleByteControlMode = DoubleByteControlModes.None;
            this.t_txt_EName.GoToNextControlByEnter = true;
            this.t_txt_EName.Location = new System.Drawing.Point(120, 58);
            this.t_txt_EName.MustInput = true;
            this.t_txt_EName.Name = Properties.Resources.H_14218;
            this.t_txt_EName.ReadOnly = true;
            this.t_txt_EName.Size = new System.Drawing.Size(454, 21);
            this.t_txt_EName.TabIndex = 6;
            // 
            // t_pl_ClientId
            // 
            this.t_pl_ClientId.Controls.Add(this.t_txt_TechRegCode);
            this.t_pl_ClientId.Controls.Add(this.t_lbl_ClientId);
            this.t_pl_ClientId.Dock = System.Windows.Forms.DockStyle.Top;
            this.t_pl_ClientId.Location = new System.Drawing.Point(3, 17);
            this.t_pl_ClientId.Name = Properties.Resources.H_14244;
            this.t_pl_ClientId.Size = new System.Drawing.Size(691, 33);
            this.t_pl_ClientId.TabIndex = 26;
            // 
            // t_txt_TechRegCode
            // 
            this.t_txt_TechRegCode.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_TechRegCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_TechRegCode.DoubleByteControlMode = DoubleByteControlModes.None;
            this.t_txt_TechRegCode.GoToNextControlByEnter = true;
            this.t_txt_TechRegCode.Location = new System.Drawing.Point(120, 8);
            this.t_txt_TechRegCode.MustInput = true;
            this.t_txt_TechRegCode.Name = Properties.Resources.H_14274;
            this.t_txt_TechRegCode.ReadOnly = true;
            this.t_txt_TechRegCode.Size = new System.Drawing.Size(172, 21);
            this.t_txt_TechRegCode.TabIndex = 1;
            // 
            // t_lbl_ClientId
            // 
            this.t_lbl_ClientId.AutoSize = true;
            this.t_lbl_ClientId.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_ClientId.Location = new System.Drawing.Point(37, 10);
            this.t_lbl_ClientId.Name = Properties.Resources.H_14312;
            this.t_lbl_ClientId.Size = new System.Drawing.Size(77, 12);
            this.t_lbl_ClientId.TabIndex = 9;
            this.t_lbl_ClientId.Text = Properties.Resources.H_14344;
            // 
            // t_txt_Date
            // 
            this.t_txt_Date.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_Date.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Date.DoubleByteControlMode = DoubleByteControlModes.None;
            this.t_txt_Date.GoToNextControlByEnter = true;
            this.t_txt_Date.Location = new System.Drawing.Point(390, 443);
            this.t_txt_Date.MustInput = true;
            this.t_txt_Date.Name = Properties.Resources.H_14360;
            this.t_txt_Date.ReadOnly = true;
            this.t_txt_Date.Size = new System.Drawing.Size(172, 21);
            this.t_txt_Date.TabIndex = 14;
            this.t_txt_Date.Visible = false;
            // 
            // uLabel12
            // 
            this.uLabel12.AutoSize = true;
            this.uLabel12.BackColor = System.Drawing.Color.Transparent;
            this.uLabel12.Location = new System.Drawing.Point(331, 447);
            this.uLabel12.Name = Properties.Resources.H_14384;
            this.uLabel12.Size = new System.Drawing.Size(53, 12);
            this.uLabel12.TabIndex = 25;
            this.uLabel12.Text = Properties.Resources.H_14404;
            this.uLabel12.Visible = false;
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(61, 447);
            this.uLabel2.Name = Properties.Resources.H_632;
            this.uLabel2.Size = new System.Drawing.Size(53, 12);
            this.uLabel2.TabIndex = 27;
            this.uLabel2.Text = Properties.Resources.H_14416;
            this.uLabel2.Visible = false;
            // 
            // t_txt_ActivateDate
            // 
            this.t_txt_ActivateDate.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_ActivateDate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_ActivateDate.DoubleByteControlMode = DoubleByteControlModes.None;
            this.t_txt_ActivateDate.GoToNextControlByEnter = true;
            this.t_txt_ActivateDate.Location = new System.Drawing.Point(120, 443);
            this.t_txt_ActivateDate.MustInput = true;
            this.t_txt_ActivateDate.Name = Properties.Resources.H_14428;
            this.t_txt_ActivateDate.ReadOnly = true;
            this.t_txt_ActivateDate.Size = new System.Drawing.Size(172, 21);
            this.t_txt_ActivateDate.TabIndex = 16;
            this.t_txt_ActivateDate.Visible = false;
            // 
            // UecRegisterInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_grp_UserInfo);
            this.Controls.Add(this.t_txt_ActivateDate);
            this.Controls.Add(this.uLabel2);
            this.Controls.Add(this.t_txt_Date);
            this.Controls.Add(this.uLabel12);
            this.Name = Properties.Resources.H_14468;
            this.Size = new System.Drawing.Size(697, 520);
            this.Load += new System.EventHandler(this.UecRegisterInfo_Load);
            this.t_grp_UserInfo.ResumeLayout(false);
            this.t_pl_Other.ResumeLayout(false);
            this.t_pl_Other.PerformLayout();
            this.t_pl_Main.ResumeLayout(false);
            this.t_pl_Main.PerformLayout();
            this.t_pl_ClientId.ResumeLayout(false);
            this.t_pl_ClientId.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private UGroupBox t_grp_UserInfo;
        private UTextBox t_txt_Date;
        private ULabel uLabel12;
        private UTextBox t_txt_Remark;
        private ULabel uLabel10;
        private UTextBox t_txt_Address;
        private ULabel uLabel9;
        private UTextBox t_txt_Fax;
        private ULabel uLabel8;
        private UTextBox t_txt_Tel;
        private ULabel uLabel7;
        private UTextBox t_txt_Linkman;
        private ULabel uLabel6;
        private UTextBox t_txt_Email;
        private ULabel uLabel5;
        private UTextBox t_txt_Account;
        private ULabel t_lbl_ClientId;
        private UTextBox t_txt_EName;
        private ULabel uLabel3;
        private UTextBox t_txt_CName;
        private ULabel t_lbl_CName;
        private UTextBox t_txt_TechRegCode;
        private ULabel uLabel1;
        private UPanel t_pl_Other;
        private UPanel t_pl_Main;
        private UPanel t_pl_ClientId;
        private UTextBox t_txt_AreaCode;
        private ULabel uLabel2;
        private UTextBox t_txt_OrgCode;
        private ULabel uLabel4;
        private UTextBox t_txt_ActivateDate;
        private ULabel uLabel11;
        private UTextBox t_txt_ExpirationDate;
        private ULabel uLabel13;
        private ULabel uLabel14;
        private UTextBox t_txt_ChargeMode;


    }
}
