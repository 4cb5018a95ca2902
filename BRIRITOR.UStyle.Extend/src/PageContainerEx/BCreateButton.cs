/*
 * Lays out page indicators for a set of PagePanel objects and switches the visible page when they
 * are used. CreateBottom or CreateTopRight adds one indicator per panel to the host panel, stores
 * its PagePanel in Tag, and records it by zero-based index in m_PageCollect. Indicator clicks, the
 * arrow labels and the public TurnOverPage, TurnToPrevious and TurnToNext all end in the private
 * TurnOverPage(Control, ...), which moves the selection and brings the target panel to the front.
 * With animation, the panel is slid in from the right by a background thread that marshals each
 * step to the UI thread. A Create method must run before any paging call, because only the Create
 * methods fill m_PanelList and m_PageCollect.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using BRIRITOR.UStyle.StyleManage;
using BRIRITOR.Common;

namespace BRIRITOR.UStyle.PageContainerEx
{
    /// <summary>
    /// 创建底部页码按钮
    /// </summary>
    internal class BCreateButton
    {
        /// <summary>
        /// Mutable rather than constant: image mode overwrites both with 8, and the new values stay
        /// for the rest of this instance's life.
        /// </summary>
        private int BUTTON_WIDTH = 24;
        private int BUTTON_SPACE = 4;

        private UPanel m_CurrentPanel;
        /// <summary>
        /// Holds the control of the currently selected page; it starts as the index 0 control, and
        /// prev/next navigation searches m_PageCollect for it.
        /// </summary>
        private Control m_PreviousButton;
        /// <summary>
        /// The arrow labels are created only by CreateBottom, so after CreateTopRight both stay
        /// null.
        /// </summary>
        private ULabel m_LeftPage;
        private ULabel m_RightPage;
        private UPageContainer m_Owner;
        private List<PagePanel> m_PanelList;

        /// <summary>
        /// The panel treated as shown; TurnOverPage compares against it to ignore a request for the
        /// same page, and in animated mode it is updated only when the slide ends.
        /// </summary>
        private PagePanel m_CurrentPage;
        /// <summary>
        /// Key is the zero-based page index and value is its indicator control, so keys run from 0
        /// to Count-1.
        /// </summary>
        private Dictionary<int, Control> m_PageCollect;

        public BCreateButton(UPanel sender, UPageContainer owner)
        {
            m_CurrentPanel = sender;
            m_Owner = owner;
            m_PageCollect = new Dictionary<int, Control>();
        }

        /// <summary>
        /// 创建页面按钮
        /// </summary>
        public void CreateBottom(List<PagePanel> myCollection)
        {
            m_PanelList = myCollection;
            if (m_Owner.PageButtonStyle == PageButtonStyles.Image)
                BUTTON_WIDTH = BUTTON_SPACE = 8;
            
            // Total strip width, used for centring; for example, 3 pages in button mode give 3*24
            // + 2*4 = 80, so on a 300 px panel left = (300-80)/2 = 110 plus the X offset.
            int width = myCollection.Count * BUTTON_WIDTH + (myCollection.Count - 1) * BUTTON_SPACE;
            int left = ((m_CurrentPanel.Width - width) / 2) + m_Owner.PageButtonOffset.X;
            for (int i = 0; i < myCollection.Count; i++)
            {
                Control btn = null;
                if (m_Owner.PageButtonStyle == PageButtonStyles.Button)
                    btn = CreateBaseButton(myCollection[i], i, left, m_Owner.PageButtonOffset);
                else
                    btn = CreateImageLabel(myCollection[i], i, left, m_Owner.PageButtonOffset);

                // Each indicator occupies one slot of width plus spacing: 28 px in button mode, or
                // 16 px in image mode, where the labels themselves are 12 px wide.
                left = left + BUTTON_WIDTH + BUTTON_SPACE;

                m_CurrentPanel.Controls.Add(btn);
            }

            // The first page starts as current, matching the index 0 indicator that the Create
            // helpers mark as selected.
            if (myCollection.Count > 0)
                m_CurrentPage = myCollection[0];

            // The arrows take their Top from m_PreviousButton, so this call has to follow the loop
            // that sets it.
            CreateBothSidePageButton();
        }

        public void CreateTopRight(List<PagePanel> myCollection)
        {
            m_PanelList = myCollection;
            // This layout always uses image labels at an 8 px pitch, whatever PageButtonStyle is
            // set to.
            BUTTON_WIDTH = BUTTON_SPACE = 8;

            int width = myCollection.Count * BUTTON_WIDTH + (myCollection.Count - 1) * BUTTON_SPACE;
            // Right-aligned, and PageButtonOffset.X is not applied; for example, 3 pages give
            // width 40, so left = panel width - 40, or 25 px less again when the settings button
            // is shown.
            int left = m_CurrentPanel.Width - width;
            if (m_Owner.ShowSettingButton)
                left -= 25;

            for (int i = 0; i < myCollection.Count; i++)
            {
                Control btn = CreateImageLabel(myCollection[i], i, left, m_Owner.PageButtonOffset);

                left = left + BUTTON_WIDTH + BUTTON_SPACE;

                m_CurrentPanel.Controls.Add(btn);
            }

            if (myCollection.Count > 0)
                m_CurrentPage = myCollection[0];
        }

        /// <summary>
        /// 翻到指定页
        /// </summary>
        /// <param name="myPageNo"></param>
        /// <param name="myParam"></param>
        /// <param name="isAnime"></param>
        public void TurnOverPage(int myPageNo, MPagingParam myParam = null, bool isAnime = true)
        {
            // Out-of-range page numbers are ignored without error.
            if (myPageNo < 0 || myPageNo > m_PanelList.Count - 1)
                return;

            Control c = m_PageCollect[myPageNo];
            if (c == null)
                return;

            TurnOverPage(c, myParam, isAnime);
        }

        /// <summary>
        /// 翻到上一页
        /// </summary>
        public void TurnToPrevious()
        {
            // Linear search for the selected control's index; if it is the first page, or not
            // found, pageNo stays 0 and nothing happens.
            int pageNo = 0;
            foreach (KeyValuePair<int, Control> kvp in m_PageCollect)
            {
                if (kvp.Value == m_PreviousButton)
                {
                    pageNo = kvp.Key;
                    break;
                }
            }

            if (pageNo == 0)
                return;

            pageNo--;
            Control c = m_PageCollect[pageNo];
            TurnOverPage(c);
        }

        /// <summary>
        /// 翻到下一页
        /// </summary>
        public void TurnToNext()
        {
            // Mirrors TurnToPrevious: it starts at the last index, so being on the last page, or
            // not finding the control, ends the call.
            int pageNo = m_PageCollect.Count - 1;
            foreach (KeyValuePair<int, Control> kvp in m_PageCollect)
            {
                if (kvp.Value == m_PreviousButton)
                {
                    pageNo = kvp.Key;
                    break;
                }
            }

            if (pageNo == m_PageCollect.Count - 1)
                return;

            pageNo++;
            Control c = m_PageCollect[pageNo];
            TurnOverPage(c);
        }

        /// <summary>
        /// 设置页面按钮可见性
        /// </summary>
        /// <param name="isVisible"></param>
        public void SetPageButtonVisible(bool isVisible)
        {
            // Only the arrow labels are affected; the null checks cover layouts made by
            // CreateTopRight.
            if (m_LeftPage != null)
                m_LeftPage.Visible = isVisible;
            if (m_RightPage != null)
                m_RightPage.Visible = isVisible;
        }

        /// <summary>
        /// 刷新图标模式的按钮
        /// </summary>
        public void Invalidate()
        {
            // Button mode uses no images, so there is nothing to repaint; otherwise each label
            // reloads its image from the current skin.
            if (m_Owner.PageButtonStyle != PageButtonStyles.Image || m_PageCollect == null)
                return;

            foreach (ULabel lbl in m_PageCollect.Values)
            {
                if (lbl == m_PreviousButton)
                    lbl.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.PageButton_Selected);
                else
                    lbl.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.PageButton_Normal);
            }
        }

        /// <summary>
        /// Writes PageNo and TotalPage back onto the panel, so m_PanelList must already be
        /// assigned; the text shows the 1-based page number.
        /// </summary>
        private UButton CreateBaseButton(PagePanel myPanel, int index, int left, Point myOffset)
        {
            UButton btn = new UButton();
            btn.Name = "PageButton" + "_" + index.ToString();
            btn.Text = (index + 1).ToString();
            btn.Width = BUTTON_WIDTH;
            btn.Left = left;
            btn.Top = 4 + myOffset.Y;
            btn.Tag = myPanel;
            myPanel.PageNo = index;
            myPanel.TotalPage = m_PanelList.Count;

            // The first page's button begins as the selection.
            if (index == 0)
                m_PreviousButton = btn;

            btn.Click += new EventHandler(PageButton_Click);
            // Dictionary.Add throws if the index already exists, so each instance can lay out its
            // pages only once.
            m_PageCollect.Add(index, btn);
            return btn;
        }

        private ULabel CreateImageLabel(PagePanel myPanel, int index, int left, Point myOffset)
        {
            ULabel lbl = new ULabel();
            lbl.Name = "PageLabel" + "_" + index.ToString();
            // The label is 12x12 even though the layout slot width is 8.
            lbl.Width = 12;
            lbl.Height = 12;
            lbl.Left = left;
            lbl.Top = 4 + myOffset.Y;
            lbl.Tag = myPanel;
            myPanel.PageNo = index;
            myPanel.TotalPage = m_PanelList.Count;
            lbl.Cursor = Cursors.Hand;

            // The first label alone gets the selected image, and every other label gets the normal
            // one.
            if (index == 0)
            {
                m_PreviousButton = lbl;
                lbl.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.PageButton_Selected);
            }
            else
            {
                lbl.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.PageButton_Normal);
            }

            lbl.Click += new EventHandler(PageButton_Click);
            m_PageCollect.Add(index, lbl);
            return lbl;
        }

        /// <summary>
        /// 页码按钮鼠标事件
        /// </summary>
        private void PageButton_Click(object sender, EventArgs e)
        {
            // The clicked control's Tag carries its PagePanel, which the private TurnOverPage
            // reads.
            Control c = sender as Control;
            if (c == null)
                return;
            
            TurnOverPage(c);
        }

        /// <summary>
        /// 创建两向页面按钮
        /// </summary>
        private void CreateBothSidePageButton()
        {
            //上一页
            m_LeftPage = new ULabel();
            m_LeftPage.Width = 24;
            m_LeftPage.Height = 20;
            m_LeftPage.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.PageLeft_Normal);
            m_LeftPage.Left = m_CurrentPanel.Left;
            // Vertically centres the 20 px arrow on the first indicator; for a 12 px label at Top
            // 4 + Y, this gives Top = 4 + Y - 4 = Y.
            m_LeftPage.Top = m_PreviousButton.Top - (20 - m_PreviousButton.Height) / 2;
            m_LeftPage.Cursor = Cursors.Hand;
            // Hidden at creation; the arrows appear only through SetPageButtonVisible.
            m_LeftPage.Visible = false;

            m_LeftPage.MouseEnter += new EventHandler(LeftPageButton_MouseEnter);
            m_LeftPage.MouseLeave += new EventHandler(LeftPageButton_MouseLeave);
            m_LeftPage.Click += new EventHandler(LeftPageButton_Click);

            m_CurrentPanel.Controls.Add(m_LeftPage);

            //下一页
            m_RightPage = new ULabel();
            m_RightPage.Width = 24;
            m_RightPage.Height = 20;
            m_RightPage.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.PageRight_Normal);
            // Placed 26 px in from the host panel's right edge, so the 24 px label leaves a 2 px
            // margin.
            m_RightPage.Left = m_CurrentPanel.Right - 26;
            m_RightPage.Top = m_LeftPage.Top;
            m_RightPage.Cursor = Cursors.Hand;
            m_RightPage.Visible = false;

            m_RightPage.MouseEnter += new EventHandler(RightPageButton_MouseEnter);
            m_RightPage.MouseLeave += new EventHandler(RightPageButton_MouseLeave);
            m_RightPage.Click += new EventHandler(RightPageButton_Click);

            m_CurrentPanel.Controls.Add(m_RightPage);
        }

        /// <summary>
        /// 鼠标进入向左按钮
        /// </summary>
        private void LeftPageButton_MouseEnter(object sender, EventArgs e)
        {
            m_LeftPage.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.PageLeft_Hover);
        }

        /// <summary>
        /// 鼠标离开向左按钮
        /// </summary>
        private void LeftPageButton_MouseLeave(object sender, EventArgs e)
        {
            m_LeftPage.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.PageLeft_Normal);
            // Besides restoring the image, leaving the arrow also calls the owner's mouse-leave
            // handler with null arguments.
            m_Owner.t_plButton_MouseLeave(null, null);
        }

        /// <summary>
        /// 鼠标点击向左按钮
        /// </summary>
        private void LeftPageButton_Click(object sender, EventArgs e)
        {
            TurnToPrevious();
        }

        /// <summary>
        /// 鼠标进入向右按钮
        /// </summary>
        private void RightPageButton_MouseEnter(object sender, EventArgs e)
        {
            m_RightPage.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.PageRight_Hover);
        }

        /// <summary>
        /// 鼠标离开向右按钮
        /// </summary>
        private void RightPageButton_MouseLeave(object sender, EventArgs e)
        {
            m_RightPage.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.PageRight_Normal);
            m_Owner.t_plButton_MouseLeave(null, null);
        }

        /// <summary>
        /// 鼠标点击向右按钮
        /// </summary>
        private void RightPageButton_Click(object sender, EventArgs e)
        {
            TurnToNext();
        }

        private delegate void MoveEventHandle(PagePanel myPanel, int myLeft);
        /// <summary>
        /// 翻页
        /// </summary>
        /// <param name="myControl"></param>
        private void TurnOverPage(Control myControl, MPagingParam myParam = null,bool isAnime = true)
        {
            // Controls whose Tag is not a PagePanel are ignored.
            PagePanel panel = myControl.Tag as PagePanel;
            if (panel == null)
                return;

            if (m_CurrentPage == panel)
                return;

            // In image mode the controls are ULabels, so the previous label gets the normal image
            // and the new one gets the selected image.
            if (m_Owner.PageButtonStyle == PageButtonStyles.Image)
            {
                ULabel l = m_PreviousButton as ULabel;
                l.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.PageButton_Normal);

                ULabel l2 = myControl as ULabel;
                l2.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.PageButton_Selected);
            }

            // The selection is recorded before any animation, so prev/next navigation already
            // works from the new page while it slides.
            m_PreviousButton = myControl;

            // A paging parameter is handed to the panel, and DoPagingDrag runs on it before it is
            // shown.
            if (myParam != null)
            {
                panel.PagingParam = myParam;
                panel.DoPagingDrag();
            }

            if (isAnime)
            {
                // Shifts the panel one full width to the right; MovePanel then pulls it back in 20
                // steps of Width/20. For example, a width of 400 gives v = 20.
                panel.Left = panel.Left + panel.Width;
                panel.BringToFront();

                //触发线程计算滑动
                int v = panel.Width / 20;
                MoveEventHandle handle = new MoveEventHandle(MovePanel);
                // Delegate.BeginInvoke runs MovePanel on a thread-pool thread, so this method
                // returns before the slide finishes.
                handle.BeginInvoke(panel, v, null, null);
            }
            else
            {
                // Without animation, the current page changes at once.
                m_CurrentPage = panel;
                panel.BringToFront();
            }
        }

        /// <summary>
        /// Runs off the UI thread, so every change to the panel goes through Invoke to the thread
        /// that owns it.
        /// </summary>
        private void MovePanel(PagePanel myPanel, int myLeft)
        {
            //此面板正在翻页
            myPanel.IsPaging = true;

            // 20 steps with a 10 ms sleep give a slide of roughly 200 ms plus marshalling time.
            for (int i = 0; i < 20; i++)
            {
                AnonymityEventHandle handle = () => {
                    myPanel.Left -= myLeft;
                    myPanel.Invalidate();
                };

                // Invoke requires a window handle, so steps are skipped while the panel has none.
                if(myPanel.Created)
                    myPanel.Invoke(handle);

                System.Threading.Thread.Sleep(10);
            }

            // Snapping Left to 0 absorbs the integer-division remainder; for example, a width of
            // 410 moves only 20*20 = 400 px, and this step closes the last 10.
            AnonymityEventHandle handle2 = () =>
            {
                m_CurrentPage = myPanel;
                myPanel.Left = 0;
            };

            // If the panel has no handle at this point, m_CurrentPage is not updated.
            if(myPanel.Created)
                myPanel.Invoke(handle2);

            //此面板结束翻页
            myPanel.IsPaging = false;
        }
    }
}
