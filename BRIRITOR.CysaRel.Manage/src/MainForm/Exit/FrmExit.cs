/*
 * Shows a dialog that reports the user's choice through DialogResult: OK for exit, Retry for
 * change user and Abort for lock. The lock option is hidden and the layout narrowed when the
 * caller disallows it or no user info is present. Each option label swaps between two style images
 * on mouse enter and leave. Only the exit choice checks the remember box, and it then calls
 * BExitMange.UpdateExitSign(false) before closing.
 */
using System;
using System.Windows.Forms;
using BRIRITOR.UStyle;
using BRIRITOR.CysaRel.Manage.Properties;
using System.Drawing;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.CysaRel.Manage.MainForm.Exit
{
    /// <summary>
    /// 退出确认的窗体。
    /// </summary>
    public class FrmExit : UBaseForm
    {
        /// <summary>
        /// Owns the controls created in InitializeComponent and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private BRIRITOR.UStyle.ULabel t_lbl_Exit;
        private BRIRITOR.UStyle.ULabel t_lbl_ChangeUser;
        private BRIRITOR.UStyle.ULabel t_lbl_Lock;
        private BRIRITOR.UStyle.ULabel t_lbl_ExitTitle;
        private BRIRITOR.UStyle.ULabel t_lbl_ChangeTitle;
        private BRIRITOR.UStyle.ULabel t_lblLockTitle;
        /// <summary>
        /// Its checked state is read only by the exit click.
        /// </summary>
        private BRIRITOR.UStyle.UCheckBox t_chk_Remember;

        /// <summary>
        /// 构造方法。
        /// </summary>
        /// <param name="supportLock">是否支持锁定。</param>
        public FrmExit(bool supportLock)
        {
            // InitializeComponent must run before the constructor moves and hides the controls it
            // creates.
            components = null;
            InitializeComponent();

            // Without user info, lock is turned off even if the caller asked for it.
            if (UserPersonalize.UserInfo == null)
                supportLock = false;

            if (!supportLock)
            {
                // Shrinks the form from its 430 designed width and shifts the two remaining
                // options right by 25. For example, exit moves from 42 to 67 and change user from
                // 180 to 205.
                this.Width = 350;
                t_lbl_Exit.Left += 25;
                t_lbl_ExitTitle.Left += 25;
                t_lbl_ChangeUser.Left += 25;
                t_lbl_ChangeTitle.Left += 25;

                this.t_lbl_Lock.Visible = false;
                this.t_lblLockTitle.Visible = false;
            }
        }

        #region 事件

        #region 窗体事件

        private void FrmExit_Load(object sender, EventArgs e) 
        {
            try
            {
                // These are the resting images that the MouseLeave handlers restore. Any failure
                // to load them is shown in a message box.
                t_lbl_Exit.Image = StyleManage.GetImage(ManageResource.W_313);
                t_lbl_ChangeUser.Image = StyleManage.GetImage(ManageResource.W_314);
                t_lbl_Lock.Image = StyleManage.GetImage(ManageResource.W_315);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region 退出

        /// <summary>
        /// 鼠标进入。
        /// </summary>
        private void t_lbl_Exit_MouseEnter(object sender, EventArgs e)
        {
            // Hover image; MouseLeave restores the image set in Load.
            t_lbl_Exit.Image = StyleManage.GetImage(ManageResource.W_312);
        }

        /// <summary>
        /// 鼠标离开。
        /// </summary>
        private void t_lbl_Exit_MouseLeave(object sender, EventArgs e)
        {
            t_lbl_Exit.Image = StyleManage.GetImage(ManageResource.W_313);
        }

        /// <summary>
        /// 单击退出。
        /// </summary>
        private void t_lbl_Exit_Click(object sender, EventArgs e)
        {
            try
            {
                // The remember choice is persisted only for exit, not for change user or lock.
                if (t_chk_Remember.Checked)
                {
                    BExitMange manage = new BExitMange();
                    manage.UpdateExitSign(false);
                }

                // OK tells the caller that exit was chosen.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        #endregion

        #region 切换用户

        /// <summary>
        /// 鼠标进入。
        /// </summary>
        private void t_lbl_ChangeUser_MouseEnter(object sender, EventArgs e)
        {
            t_lbl_ChangeUser.Image = StyleManage.GetImage(ManageResource.W_316);
        }

        /// <summary>
        /// 鼠标离开。
        /// </summary>
        private void t_lbl_ChangeUser_MouseLeave(object sender, EventArgs e)
        {
            t_lbl_ChangeUser.Image = StyleManage.GetImage(ManageResource.W_314);
        }

        /// <summary>
        /// 单击切换用户。
        /// </summary>
        private void t_lbl_ChangeUser_Click(object sender, EventArgs e)
        {
            // Retry signals change user; the remember box is ignored on this path.
            this.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.Close();
        }

        #endregion

        #region 锁定

        private void t_lbl_Lock_MouseEnter(object sender, EventArgs e)
        {
            t_lbl_Lock.Image = StyleManage.GetImage(ManageResource.W_317);
        }

        private void t_lbl_Lock_MouseLeave(object sender, EventArgs e)
        {
            t_lbl_Lock.Image = StyleManage.GetImage(ManageResource.W_315);
        }

        private void t_lbl_Lock_Click(object sender, EventArgs e)
        {
            // Abort signals lock; the remember box is ignored here too.
            this.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.Close();
        }

        #endregion

        #endregion

        #region 资源释放

        /// <summary>
        /// 资源释放。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region 组件设计器生成的代码

        /// <summary>
        /// 组件初始化函数。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_lbl_Exit = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_lbl_ChangeUser = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_lbl_Lock = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_lbl_ExitTitle = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_lbl_ChangeTitle = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_lblLockTitle = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_chk_Remember = new BRIRITOR.UStyle.UCheckBox(this.components);
            this.SuspendLayout();
            // 
            // t_lbl_Exit
            // 
            this.t_lbl_Exit.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Exit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.t_lbl_Exit.Location = new System.Drawing.Point(42, 76);
            this.t_lbl_Exit.Name = "t_lbl_Exit";
            this.t_lbl_Exit.Size = new System.Drawing.Size(79, 79);
            this.t_lbl_Exit.TabIndex = 1;
            this.t_lbl_Exit.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.t_lbl_Exit.Click += new System.EventHandler(this.t_lbl_Exit_Click);
            this.t_lbl_Exit.MouseEnter += new System.EventHandler(this.t_lbl_Exit_MouseEnter);
            this.t_lbl_Exit.MouseLeave += new System.EventHandler(this.t_lbl_Exit_MouseLeave);
            // 
            // t_lbl_ChangeUser
            // 
            this.t_lbl_ChangeUser.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_ChangeUser.Cursor = System.Windows.Forms.Cursors.Hand;
            this.t_lbl_ChangeUser.Location = new System.Drawing.Point(180, 76);
            this.t_lbl_ChangeUser.Name = "t_lbl_ChangeUser";
            this.t_lbl_ChangeUser.Size = new System.Drawing.Size(79, 79);
            this.t_lbl_ChangeUser.TabIndex = 2;
            this.t_lbl_ChangeUser.Click += new System.EventHandler(this.t_lbl_ChangeUser_Click);
            this.t_lbl_ChangeUser.MouseEnter += new System.EventHandler(this.t_lbl_ChangeUser_MouseEnter);
            this.t_lbl_ChangeUser.MouseLeave += new System.EventHandler(this.t_lbl_ChangeUser_MouseLeave);
            // 
            // t_lbl_Lock
            // 
            this.t_lbl_Lock.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Lock.Cursor = System.Windows.Forms.Cursors.Hand;
            this.t_lbl_Lock.Location = new System.Drawing.Point(317, 76);
            this.t_lbl_Lock.Name = "t_lbl_Lock";
            this.t_lbl_Lock.Size = new System.Drawing.Size(79, 79);
            this.t_lbl_Lock.TabIndex = 3;
            this.t_lbl_Lock.Click += new System.EventHandler(this.t_lbl_Lock_Click);
            this.t_lbl_Lock.MouseEnter += new System.EventHandler(this.t_lbl_Lock_MouseEnter);
            this.t_lbl_Lock.MouseLeave += new System.EventHandler(this.t_lbl_Lock_MouseLeave);
            // 
            // t_lbl_ExitTitle
            // 
            this.t_lbl_ExitTitle.AutoSize = true;
            this.t_lbl_ExitTitle.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_ExitTitle.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_lbl_ExitTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(78)))), ((int)(((byte)(78)))));
            this.t_lbl_ExitTitle.Location = new System.Drawing.Point(42, 150);
            this.t_lbl_ExitTitle.Name = "t_lbl_ExitTitle";
            this.t_lbl_ExitTitle.Size = new System.Drawing.Size(65, 20);
            this.t_lbl_ExitTitle.TabIndex = 4;
            this.t_lbl_ExitTitle.Text = "退 出";
            // 
            // t_lbl_ChangeTitle
            // 
            this.t_lbl_ChangeTitle.AutoSize = true;
            this.t_lbl_ChangeTitle.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_ChangeTitle.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_lbl_ChangeTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(78)))), ((int)(((byte)(78)))));
            this.t_lbl_ChangeTitle.Location = new System.Drawing.Point(181, 150);
            this.t_lbl_ChangeTitle.Name = "t_lbl_ChangeTitle";
            this.t_lbl_ChangeTitle.Size = new System.Drawing.Size(65, 20);
            this.t_lbl_ChangeTitle.TabIndex = 5;
            this.t_lbl_ChangeTitle.Text = "切换用户";
            // 
            // t_lblLockTitle
            // 
            this.t_lblLockTitle.AutoSize = true;
            this.t_lblLockTitle.BackColor = System.Drawing.Color.Transparent;
            this.t_lblLockTitle.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_lblLockTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(78)))), ((int)(((byte)(78)))));
            this.t_lblLockTitle.Location = new System.Drawing.Point(318, 150);
            this.t_lblLockTitle.Name = "t_lblLockTitle";
            this.t_lblLockTitle.Size = new System.Drawing.Size(65, 20);
            this.t_lblLockTitle.TabIndex = 6;
            this.t_lblLockTitle.Text = "锁定窗体";
            // 
            // t_chk_Remember
            // 
            this.t_chk_Remember.AutoSize = true;
            this.t_chk_Remember.BackColor = System.Drawing.Color.Transparent;
            this.t_chk_Remember.Location = new System.Drawing.Point(25, 192);
            this.t_chk_Remember.Name = "t_chk_Remember";
            this.t_chk_Remember.ReadOnlyColor = BRIRITOR.UStyle.Model.ReadOnlyColors.Unchanged;
            this.t_chk_Remember.Size = new System.Drawing.Size(120, 16);
            this.t_chk_Remember.TabIndex = 7;
            this.t_chk_Remember.Text = "记住本次选择操作";
            this.t_chk_Remember.UseVisualStyleBackColor = false;
            // 
            // FrmExit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(245)))), ((int)(((byte)(250)))));
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(430, 220);
            this.Controls.Add(this.t_chk_Remember);
            this.Controls.Add(this.t_lblLockTitle);
            this.Controls.Add(this.t_lbl_ChangeTitle);
            this.Controls.Add(this.t_lbl_ExitTitle);
            this.Controls.Add(this.t_lbl_Lock);
            this.Controls.Add(this.t_lbl_ChangeUser);
            this.Controls.Add(this.t_lbl_Exit);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmExit";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "退出管理";
            this.Load += new System.EventHandler(this.FrmExit_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
