/*
 * Scrollable list that stacks one UecLoginUser row per cached login from the top down and
 * coordinates the rows. Its rows are kept in m_PanelCollection in display order, so hovering one
 * row can clear the highlight on all the others and deleting a row can close the gap. Row
 * selection is passed straight to the list's own AfterSelectedRecord. A delete is confirmed,
 * removed from local config storage and taken out of the layout before AfterClickDeleteUser is
 * raised.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.UStyle;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.CysaRel.UserLogin;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.CysaRel.Manage.UserLogin
{
    /// <summary>
    /// 登录用户日志信息列表
    /// </summary>
    internal class UecLoginUserList : UUserControl
    {
        /// <summary>
        /// Rows are kept in the order they were added, which is also top-to-bottom order, and the
        /// delete handler relies on this to find the rows below.
        /// </summary>
        private List<UecLoginUser> m_PanelCollection;

        /// <summary>
        /// 初始化用户日志信息列表
        /// </summary>
        public UecLoginUserList()
        {
            this.components = null;
            InitializeComponent();
            m_PanelCollection = new List<UecLoginUser>();
        }

        #region 自定义事件
        public event EventHandler AfterSelectedRecord;

        public event EventHandler AfterClickDeleteUser;
        #endregion

        /// <summary>
        /// 绑定用户列表信息
        /// </summary>
        /// <param name="mySource"></param>
        public void BindUserList(List<MLoginCache> mySource)
        {
            // A null or empty source leaves the list unchanged.
            if (mySource == null || mySource.Count == 0)
                return;

            // Each row is placed right below the previous one, so with 50-pixel rows the Y values
            // run 0, 50, 100.
            int defaultPey = 0;
            foreach (var item in mySource)
            {
                var userPanel = new UecLoginUser();
                userPanel.Location = new Point(0, defaultPey);
                userPanel.AfterPanelActivate += LoginUserPanel_AfterPanelActivate;
                userPanel.AfterSelectedRecord += LoginUserPanel_AfterSelectedRecord;
                userPanel.AfterClickDeleteUser += LoginUserPanel_AfterClickDeleteUser;
                userPanel.BindUserData(item);
                this.Controls.Add(userPanel);

                m_PanelCollection.Add(userPanel);
                defaultPey += userPanel.Height;
            }
        }

        #region 列表项操作
        private void LoginUserPanel_AfterPanelActivate(object sender, EventArgs e)
        {
            foreach (var item in m_PanelCollection)
            {
                // Skips the row that raised the event, so only that row keeps the highlight.
                if (item == (UecLoginUser)sender)
                    continue;
                else
                    item.CleanSelection();
            }
        }


        private void LoginUserPanel_AfterSelectedRecord(object sender, EventArgs e)
        {
            // The row panel is passed on as sender, so subscribers can read the chosen login from
            // its CurrentUser.
            if (AfterSelectedRecord != null)
                AfterSelectedRecord(sender, e);
        }


        private void LoginUserPanel_AfterClickDeleteUser(object sender, EventArgs e)
        {
            UecLoginUser nowPanel = sender as UecLoginUser;
            if (nowPanel == null)
                return;

            var curUser = nowPanel.CurrentUser;
            if (curUser == null)
                return;

            // Nothing is deleted unless the user answers Yes.
            var result = UMessageBox.Ask(Properties.Resources.H_401, DialogSizes.Standard);
            if (result != DialogResult.Yes)
                return;

            // A null LoginId becomes an empty string, and each single quote is doubled so the
            // value stays inside the quoted literal of the WHERE text.
            var loginId = (curUser.LoginId == null ? string.Empty : curUser.LoginId.ToString()).Replace("'", "''");
            var sqlWhere = string.Format(" LoginId='{0}' ", loginId);
            DataAccess.LocalConfigHelper.Delete<MLoginCache>(sqlWhere);

            this.Controls.Remove(nowPanel);

            // Rows after the deleted one move up by their own height. With rows at 0, 50 and 100,
            // deleting the middle one moves the last row from 100 to 50, and rows before it stay
            // where they are.
            bool isFirst = false;
            foreach (var item in m_PanelCollection)
            {
                if (item == nowPanel)
                {
                    isFirst = true;
                    continue;
                }

                if (!isFirst)
                    continue;

                item.Location = new Point(0, item.Location.Y - item.Height);
            }
            // The row is removed only after the loop, because changing a List while enumerating it
            // throws.
            m_PanelCollection.Remove(nowPanel);

            if (AfterClickDeleteUser != null)
                AfterClickDeleteUser(sender, e);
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
            this.SuspendLayout();
            // 
            // UecLoginUserList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Name = "UecLoginUserList";
            this.Size = new System.Drawing.Size(200, 250);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
