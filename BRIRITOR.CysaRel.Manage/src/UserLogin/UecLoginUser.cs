/*
 * One 200x50 row in the cached-login list that shows an account name and a head portrait and
 * raises events for its owner to act on. Hovering the row turns it blue, shows the delete button
 * and raises AfterPanelActivate. A click on the row, picture or name raises AfterSelectedRecord,
 * and a click on the delete button raises AfterClickDeleteUser. The row never clears its own
 * highlight, so the owner calls CleanSelection on the other rows. BindUserData must be called to
 * fill the row and set CurrentUser.
 */
using System;
using System.Windows.Forms;
using BRIRITOR.UStyle;
using System.Drawing;
using BRIRITOR.CysaRel.UserLogin;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.CysaRel.Manage.UserLogin
{
    /// <summary>
    /// 登录用户日志信息内容
    /// </summary>
    internal class UecLoginUser : UUserControl
    {
        /// <summary>
        /// 初始化用户日志信息内容
        /// </summary>
        public UecLoginUser()
        {
            this.components = null;
            // InitializeComponent replaces the null components with the Container that it passes
            // to both labels and that Dispose later releases.
            InitializeComponent();
        }

        /// <summary>
        /// 当前登录用户
        /// </summary>
        public MLoginCache CurrentUser { get; private set; }

        #region 自定义事件
        public event EventHandler AfterPanelActivate;

        public event EventHandler AfterClickDeleteUser;

        public event EventHandler AfterSelectedRecord;
        #endregion



        #region 界面操作
        private void UecLoginUser_MouseEnter(object sender, EventArgs e)
        {
            // The row has no MouseLeave handler, so this highlight and the visible delete button
            // stay until CleanSelection is called.
            this.BackColor = Color.FromArgb(60, 150, 214);
            t_btn_Delete.Visible = true;
            if (AfterPanelActivate != null)
                AfterPanelActivate(this, e);
        }

        /// <summary>
        /// This handler is also wired to the picture box and the name label, so a click anywhere on
        /// the row except the delete button selects it.
        /// </summary>
        private void UecLoginUser_MouseClick(object sender, MouseEventArgs e)
        {
            if (AfterSelectedRecord != null)
                AfterSelectedRecord(this, e);
        }

        private void t_btn_Delete_MouseEnter(object sender, EventArgs e)
        {
            t_btn_Delete.Image = global::BRIRITOR.CysaRel.Manage.Properties.Resources.Delete_Hover;
        }

        private void t_btn_Delete_MouseLeave(object sender, EventArgs e)
        {
            t_btn_Delete.Image = global::BRIRITOR.CysaRel.Manage.Properties.Resources.Delete_Normal;
        }

        private void t_btn_Delete_MouseClick(object sender, MouseEventArgs e)
        {
            if (AfterClickDeleteUser != null)
                AfterClickDeleteUser(this, e);
        }
        #endregion

        #region 外部调用方法
        /// <summary>
        /// 绑定登录用户缓存信息
        /// </summary>
        /// <param name="myUser"></param>
        public void BindUserData(MLoginCache myUser)
        {
            CurrentUser = myUser;
            t_lbl_UserName.Text = myUser.AccountName;

            // Looks up a stored head portrait by the login's LoginId. If there is no record, or
            // the record has no image, it falls back to the style's default portrait, and if the
            // style has none, to the embedded DefaultUser resource.
            var user = DataAccess.LocalConfigHelper.GetModel<MUserHeadPortrait>(myUser.LoginId);
            if (user == null || user.HeadPortrait == null)
            {
                var image = StyleManage.GetImage(@"HeadPortrait\Default.png");
                if (image == null)
                    t_pb_Image.Image = global::BRIRITOR.CysaRel.Manage.Properties.Resources.DefaultUser;
                else
                    t_pb_Image.Image = StyleManage.GetImage(@"HeadPortrait\Default.png");
            }
            else
                t_pb_Image.Image = user.HeadPortrait;

        }



        /// <summary>
        /// 清除选中状态
        /// </summary>
        public void CleanSelection()
        {
            // Restores the unselected look set on mouse enter and resets the delete icon in case
            // it was left on its hover image.
            this.BackColor = SystemColors.Control;
            t_btn_Delete.Visible = false;
            t_btn_Delete.Image = global::BRIRITOR.CysaRel.Manage.Properties.Resources.Delete_Normal;
        }
        #endregion

        #region Visual Editor Code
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_pb_Image = new System.Windows.Forms.PictureBox();
            this.t_lbl_UserName = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_btn_Delete = new BRIRITOR.UStyle.ULabel(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.t_pb_Image)).BeginInit();
            this.SuspendLayout();
            // 
            // t_pb_Image
            // 
            this.t_pb_Image.Location = new System.Drawing.Point(3, 3);
            this.t_pb_Image.Name = "t_pb_Image";
            this.t_pb_Image.Size = new System.Drawing.Size(45, 45);
            this.t_pb_Image.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.t_pb_Image.TabIndex = 0;
            this.t_pb_Image.TabStop = false;
            this.t_pb_Image.MouseClick += new System.Windows.Forms.MouseEventHandler(this.UecLoginUser_MouseClick);
            // 
            // t_lbl_UserName
            // 
            this.t_lbl_UserName.AutoSize = true;
            this.t_lbl_UserName.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_UserName.ForeColor = System.Drawing.Color.Black;
            this.t_lbl_UserName.Location = new System.Drawing.Point(59, 19);
            this.t_lbl_UserName.Name = "t_lbl_UserName";
            this.t_lbl_UserName.Size = new System.Drawing.Size(41, 12);
            this.t_lbl_UserName.TabIndex = 10;
            this.t_lbl_UserName.Text = "admin";
            this.t_lbl_UserName.MouseClick += new System.Windows.Forms.MouseEventHandler(this.UecLoginUser_MouseClick);
            // 
            // t_btn_Delete
            // 
            this.t_btn_Delete.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Delete.Image = global::BRIRITOR.CysaRel.Manage.Properties.Resources.Delete_Normal;
            this.t_btn_Delete.Location = new System.Drawing.Point(175, 18);
            this.t_btn_Delete.Name = "t_btn_Delete";
            this.t_btn_Delete.Size = new System.Drawing.Size(15, 15);
            this.t_btn_Delete.TabIndex = 11;
            this.t_btn_Delete.Visible = false;
            this.t_btn_Delete.MouseClick += new System.Windows.Forms.MouseEventHandler(this.t_btn_Delete_MouseClick);
            this.t_btn_Delete.MouseEnter += new System.EventHandler(this.t_btn_Delete_MouseEnter);
            this.t_btn_Delete.MouseLeave += new System.EventHandler(this.t_btn_Delete_MouseLeave);
            // 
            // UecLoginUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.t_btn_Delete);
            this.Controls.Add(this.t_lbl_UserName);
            this.Controls.Add(this.t_pb_Image);
            this.Name = "UecLoginUser";
            this.Size = new System.Drawing.Size(200, 50);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.UecLoginUser_MouseClick);
            this.MouseEnter += new System.EventHandler(this.UecLoginUser_MouseEnter);
            ((System.ComponentModel.ISupportInitialize)(this.t_pb_Image)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private PictureBox t_pb_Image;
        private ULabel t_lbl_UserName;
        private ULabel t_btn_Delete;
        #endregion
    }
}
