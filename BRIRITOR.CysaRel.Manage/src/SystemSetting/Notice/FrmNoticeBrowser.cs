/*
 * Shows one notice at a time from a list supplied by the caller, with buttons to jump to the
 * first, previous, next or last notice and to reload the current one. LoadData must run first,
 * because the Shown handler and every button call ShowNotice, which reads the stored list and
 * index. When the browser finishes a document, the current notice is marked through BNoticeManage
 * unless it is already Read.
 */
using BRIRITOR.Common;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.UStyle;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.Notice
{
    internal partial class FrmNoticeBrowser : UBaseForm
    {
        /// <summary>
        /// 公告列表
        /// </summary>
        private List<MNotice> m_NoticeList;

        /// <summary>
        /// 当前显示公告的索引
        /// </summary>
        private int m_Index;

        /// <summary>
        /// 当前公告
        /// </summary>
        private MNotice m_CurrentNotice;

        /// <summary>
        /// 公告管理器
        /// </summary>
        private BNoticeManage m_NoticeManager;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmNoticeBrowser()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示公告
        /// </summary>
        private void ShowNotice()
        {
            // The index is 0-based and the counter is 1-based, so index 2 in a list of 5 shows
            // position 3 of 5.
            m_CurrentNotice = this.m_NoticeList[this.m_Index];
            t_tsl_Count.Text = string.Format(CysaRel.Manage.Properties.Resources.H_225, m_Index + 1, m_NoticeList.Count);
            //加载网络上公告
            t_wb_Notice.Navigate("about:blank");
            if (m_CurrentNotice.NoticeType == (int)ENoticeForm.Program)
            {
                // For program notices the browser shows only the title, and NoticeContent is
                // passed to Process.Start instead of being navigated to.
                t_wb_Notice.DocumentText =
                    string.Format(CysaRel.Manage.Properties.Resources.H_382, m_CurrentNotice.Title); //加载 标题 文本
                System.Diagnostics.Process.Start(m_CurrentNotice.NoticeContent);//加载 执行程序
            }
            else
            {
                t_wb_Notice.Navigate(m_CurrentNotice.NoticeContent);
            }
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="mySource">公告集合</param>
        /// <param name="index">显示公告的索引</param>
        public void LoadData(List<MNotice> mySource, int index)
        {
            if (mySource == null) throw new CysaRelException(ExceptionType.DATASOURCENULL, "数据源");
            // Rejects an index past the end, so an empty list fails even for index 0; the manager
            // is created only after both checks pass.
            if (mySource.Count <= index) throw new CysaRelException(ExceptionType.MODELNULL, "数据源");
            m_NoticeManager = new BNoticeManage();
            this.m_NoticeList = mySource;
            this.m_Index = index;
        }

        /// <summary>
        /// 公告加载后，设置为已读
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_wb_Notice_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Notices that are already Read are not saved again; SetNoticeRead decides whether an
            // unread notice becomes Read or Done.
            if (m_CurrentNotice.State == (int)ENoticeState.Read) return;
            try
            {
                m_NoticeManager.SetNoticeRead(m_CurrentNotice);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }

        }

        private void t_tsb_Refresh_Click(object sender, EventArgs e)
        {
            try
            {
                ShowNotice();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_tsb_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void t_tsb_First_Click(object sender, EventArgs e)
        {
            try
            {
                m_Index = 0;
                ShowNotice();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_tsb_Previous_Click(object sender, EventArgs e)
        {
            try
            {
                // At index 0 the index stays where it is and the first notice is shown again.
                if (m_Index >= 1)
                {
                    m_Index--;
                }
                ShowNotice();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_tsb_Next_Click(object sender, EventArgs e)
        {
            try
            {
                // At the last notice the index stays where it is and that notice is reloaded.
                if (m_Index < m_NoticeList.Count - 1)
                {
                    m_Index++;
                }
                ShowNotice();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_tsb_End_Click(object sender, EventArgs e)
        {
            try
            {
                // LoadData rejects an empty list, so Count - 1 is a valid index here.
                m_Index = m_NoticeList.Count - 1;
                ShowNotice();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void FrmNoticeBrowser_Shown(object sender, EventArgs e)
        {
            this.Refresh();
            // A loading error is shown in a message box and is not passed out of the Shown event.
            try
            {
                ShowNotice();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }


    }
}
