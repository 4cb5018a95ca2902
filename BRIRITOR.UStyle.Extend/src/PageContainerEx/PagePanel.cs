/*
 * Paints one page of page items and turns mouse input on that page into clicks, reorders and page
 * flips. Painting draws the group titles first, then each item as a button or as a label, and then
 * the image of any item being dragged, which follows the cursor. OnMouseMove records the hovered
 * item in m_OnSuspendedItem, and the click, down and up handlers all act on that item, so the
 * hover must be current before they run. A left press starts a drag, and releasing over another
 * item raises AfterItemIndexChanged. Holding a drag within 15 pixels of either side edge raises
 * AfterFeedPage with the dragged item and grab offsets, and DoPagingDrag resumes such a drag from
 * PagingParam.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.Remoting.Messaging;
using BRIRITOR.UStyle.StyleManage;
using BRIRITOR.UStyle.Model;
using BRIRITOR.Common;

namespace BRIRITOR.UStyle.PageContainerEx
{
    class PagePanel : UPanel
    {
        #region 主要成员定义
        /// <summary>
        /// Shared by ShowToolTip; each call hides the tip and then shows the new message.
        /// </summary>
        ToolTip m_MyToolTip;
        /// <summary>
        /// Distance from the image's top-left corner to the point where it was grabbed, so the
        /// dragged image stays under the cursor at that same spot.
        /// </summary>
        int m_OffsetX = 0;
        int m_OffsetY = 0;
        bool m_InDragDrop = false;

        /// <summary>
        /// Location of the last left press while AllowDrop is on. OnMouseClick treats a click as
        /// valid only when it ends at exactly this point.
        /// </summary>
        Point m_DownPoint = Point.Empty;

        Brush m_NormalBrush;
        Brush m_ForbiddenBrush;
        Image m_Image;
        StringFormat m_TitleFormat;
        Font m_HoverFont;
        Pen m_SelectRect;
        Pen m_ShadowFirst;
        Pen m_ShadowSecond;

        /// <summary>
        /// The hovered item, reset and recomputed on every mouse move; null when the cursor is over
        /// no item.
        /// </summary>
        DrawItemAbstract m_OnSuspendedItem;
        /// <summary>
        /// The item being dragged; set by OnMouseDown or DoPagingDrag and cleared when the drag
        /// ends or hands off to another page.
        /// </summary>
        DrawItemAbstract m_DragMoveItem;
        #endregion //主要成员定义

        #region 构造方法
        public PagePanel(UPanel parent)
        {
            this.Font = new System.Drawing.Font(this.Font.FontFamily, 10);
            this.m_HoverFont = new Font(this.Font.FontFamily, 10, FontStyle.Bold);
            // The size is copied from the parent once here and does not track later resizes of the
            // parent.
            this.Width = parent.Width;
            this.Height = parent.Height;
            this.m_MyToolTip = new ToolTip();
            this.m_SelectRect = new Pen(Color.FromArgb(180, 185, 191));
            this.m_ShadowFirst = new Pen(Color.FromArgb(218, 218, 218));
            this.m_ShadowSecond = new Pen(Color.FromArgb(235, 235, 235));
            this.m_NormalBrush = Brushes.Black;
            this.m_ForbiddenBrush = Brushes.Gray;
            this.m_TitleFormat = new StringFormat()
            {
                Alignment = StringAlignment.Center,
                Trimming = StringTrimming.EllipsisCharacter
            };
            // The badge drawn over items in the New state, read once from the skin that is current
            // at construction.
            this.m_Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.PageItem_New);
            this.GroupItems = new List<GroupDrawItem>();
            this.DrawItems = new List<DrawItemAbstract>();
        }
        #endregion

        #region 属性定义
        public int PageNo { set; get; }
        public int TotalPage { set; get; }
        public bool IsPaging { set; get; }
        public UPageContainer MainControl { set; get; }
        public List<DrawItemAbstract> DrawItems { set; get; }
        public List<GroupDrawItem> GroupItems { set; get; }
        public PageItemClickEventHandle AfterClickPageItem { set; get; }
        public PageItemClickEventHandle AfterClickPageItemAsync { set; get; }
        public AfterFeedPageEventHandle AfterFeedPage { set; get; }
        public PageItemIndexChanged AfterItemIndexChanged { set; get; }
        public PageItemTypes PageItemType { set; get; }
        public TextAligns TitleTextAlign { set; get; }
        /// <summary>
        /// Item and grab offsets handed over by a page flip; DoPagingDrag reads them, so this must
        /// be set before it is called.
        /// </summary>
        public MPagingParam PagingParam { set; get; }
        #endregion //属性定义

        #region 重载方法

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.DrawItems == null) return;
            // GroupItems has no null check, unlike DrawItems, so it must not be set to null.
            foreach (GroupDrawItem myItem in this.GroupItems)
                this.DrawGroupItem(myItem, e.Graphics);

            // The single shared StringFormat is realigned on every paint, so a change to
            // TitleTextAlign takes effect on the next Invalidate.
            switch (this.TitleTextAlign)
            {
                case TextAligns.Left:
                    this.m_TitleFormat.Alignment = StringAlignment.Near;
                    break;
                case TextAligns.Middle:
                    this.m_TitleFormat.Alignment = StringAlignment.Center;
                    break;
                case TextAligns.Right:
                    this.m_TitleFormat.Alignment = StringAlignment.Far;
                    break;
            }

            if (this.PageItemType == PageItemTypes.Button)
                this.DrawModuleItemOfButton(e.Graphics);
            else
                this.DrawModuleItemOfLabel(e.Graphics);

            // Drawn last so the dragged image sits above every item. Example: grabbed at (50,40)
            // with the image at (30,20) gives an offset of (20,20), so with the mouse at (100,90)
            // the image goes to (80,70).
            if (this.m_InDragDrop && m_DragMoveItem.PageItem.Image != null)
            {
                Point mp = this.PointToClient(Control.MousePosition);
                Point rp = new Point(mp.X - m_OffsetX, mp.Y - m_OffsetY);
                Rectangle rect = new Rectangle(rp, m_DragMoveItem.ImagePosition.Size);
                e.Graphics.DrawImage(m_DragMoveItem.PageItem.Image, rect, m_DragMoveItem.ImageRect, GraphicsUnit.Pixel);
            }

        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            this.m_OnSuspendedItem = null;
            // Each item is tested, so if several contain the point the last one wins.
            foreach (DrawItemAbstract myItem in this.DrawItems)
            {
                bool isin = myItem.IsInclude(e.X, e.Y);
                if (isin)
                {
                    this.m_OnSuspendedItem = myItem;
                    this.Invalidate();
                }
            }

            // After a flip sets IsSwitch, it is cleared only once the cursor moves back between
            // the edge strips and no paging is in progress. Until then DragDropFunction refuses to
            // flip again, which stops one hover at the edge from turning many pages.
            if (MainControl.IsSwitch && !IsPaging &&
                e.Location.X > 15 && e.Location.X < this.Right - 15)
            { 
                MainControl.IsSwitch = false; 
            }

            if (this.m_OnSuspendedItem == null)
            {
                // A page flip is checked only while the cursor is over no item.
                if (m_InDragDrop) DragDropFunction(e);
                else this.Cursor = Cursors.Default;
                this.Invalidate();
                return;
            }

            if (m_OnSuspendedItem.PageItem.State == PageItemState.Forbidden)
                this.Cursor = Cursors.Default;
            else
            {
                // During a drag, the Arrow cursor over an item marks a drop target; otherwise Hand
                // shows the item is clickable.
                if (this.m_InDragDrop) this.Cursor = Cursors.Arrow;
                else this.Cursor = Cursors.Hand;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (this.m_OnSuspendedItem != null)
            {
                this.m_OnSuspendedItem.IsMouseInclude = false;
                this.Invalidate();
            }
            // Informs the owning container whether the cursor is over this panel.
            MainControl.PagePanelMouseEvent(false);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            MainControl.PagePanelMouseEvent(true);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // With dragging enabled, any movement between press and release means a drag, so only
            // a left click released exactly where it was pressed counts. With dragging disabled, a
            // click with any button counts.
            if (MainControl.AllowDrop)
            {
                if (e.Button != MouseButtons.Left) return;
                if (e.Location != this.m_DownPoint) return;
            }
            if (m_OnSuspendedItem == null) return;
            try
            {
                // Forbidden and Wait items fall through and do nothing, so a second click cannot
                // start another run while an async click is pending.
                switch (m_OnSuspendedItem.PageItem.State)
                {
                    case PageItemState.Normal:
                    case PageItemState.New:
                        this.ExecFixedButtonClick();
                        break;
                    case PageItemState.Custom:
                        this.ExecCustomButtonClick();
                        break;
                }
            }
            catch(Exception ex)
            {
                // Exceptions from the synchronous handler or from starting a process are reported
                // here rather than thrown out of the event.
                UMessageBox.Exception(ex); 
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || !MainControl.AllowDrop) return;
            this.m_DownPoint = e.Location;
            // Items whose CmdText is "add" can be clicked but never dragged.
            if (this.m_OnSuspendedItem == null
                || this.m_OnSuspendedItem.PageItem.CmdText == "add") return;
            m_OffsetX = e.Location.X - this.m_OnSuspendedItem.ImagePosition.X;
            m_OffsetY = e.Location.Y - this.m_OnSuspendedItem.ImagePosition.Y;
            this.m_DragMoveItem = m_OnSuspendedItem;
            this.m_InDragDrop = true;

        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Left || !MainControl.AllowDrop) return;
            if (m_DragMoveItem == null) return;
            // The reorder event fires only when the drop lands on a different, non-"add" item.
            // Drag state is cleared in every case, even a drop on empty space.
            if (this.m_OnSuspendedItem != null &&
                this.m_OnSuspendedItem.PageItem.CmdText != "add")
            {
                if(this.m_OnSuspendedItem.PageItem != this.m_DragMoveItem.PageItem)
                    if (this.AfterItemIndexChanged != null)
                        this.AfterItemIndexChanged(this.m_DragMoveItem, this.m_OnSuspendedItem);
            }
            
            this.m_InDragDrop = false;
            m_DragMoveItem = null;
        }

        #endregion //重载方法
 
        #region 私有方法
        private void DrawGroupItem(GroupDrawItem myItem, Graphics g)
        {
            g.DrawString(myItem.GroupItem.Title, myItem.TitleFont, Brushes.Black, myItem.TitleRect);
            g.DrawString(myItem.GroupItem.Describle, this.Font, Brushes.LightBlue, myItem.DescribleRect);
        }

        private void DrawModuleItemOfButton(Graphics g)
        {
            foreach (DrawItemAbstract myItem in this.DrawItems)
            {
                if (myItem.IsMouseInclude && myItem.PageItem.State != PageItemState.Forbidden)
                {
                    g.DrawPath(m_SelectRect, myItem.SelectPath);
                    // Two fading lines under the selection outline form a shadow. Example:
                    // SelectRect Y=10, Height=50 gives bary=61; the first line is inset 3 pixels
                    // per side at y=61, the second is inset 5 at y=62.
                    int bary = myItem.SelectRect.Y + myItem.SelectRect.Height + 1;
                    g.DrawLine(m_ShadowFirst, myItem.SelectRect.X + 3, bary, myItem.SelectRect.X + myItem.SelectRect.Width - 3, bary);
                    g.DrawLine(m_ShadowSecond, myItem.SelectRect.X + 5, bary + 1, myItem.SelectRect.X + myItem.SelectRect.Width - 5, bary + 1);
                }

                if (myItem.PageItem.Image != null)
                {
                    // DisableImage is used only when the item also has a normal Image.
                    if (myItem.PageItem.State == PageItemState.Forbidden)
                        g.DrawImage(myItem.PageItem.DisableImage, myItem.ImagePosition,
                            myItem.ImageRect, GraphicsUnit.Pixel);
                    else
                        g.DrawImage(myItem.PageItem.Image, myItem.ImagePosition,
                                myItem.ImageRect, GraphicsUnit.Pixel);
                }
                
                if(myItem.PageItem.State == PageItemState.Forbidden)
                    g.DrawString(myItem.PageItem.Title, this.MainControl.ItemTextFont,
                        m_ForbiddenBrush, myItem.TitleRect, m_TitleFormat);
                else g.DrawString(myItem.PageItem.Title, this.MainControl.ItemTextFont,
                       m_NormalBrush, myItem.TitleRect, m_TitleFormat);


                if (myItem.PageItem.State == PageItemState.New)
                    g.DrawImage(m_Image, myItem.StateRect);
            }
        }
        private void DrawModuleItemOfLabel(Graphics g)
        {
            foreach (DrawItemAbstract myItem in this.DrawItems)
            {
                if (myItem.PageItem.Image != null)
                    g.DrawImage(myItem.PageItem.Image, myItem.ImagePosition,
                            myItem.ImageRect, GraphicsUnit.Pixel);

                Rectangle tRect = myItem.TitleRect;
                // In label mode the title starts after the image, shifted right by the image
                // width.
                if(myItem.PageItem.Image !=null) tRect.X = tRect.X + myItem.ImagePosition.Width;
                if (myItem.PageItem.State == PageItemState.Forbidden)
                    g.DrawString(myItem.PageItem.Title, this.Font,
                        this.m_ForbiddenBrush, tRect, m_TitleFormat);
                else
                {
                    // Hover is shown by a bold title here, rather than by the outline used in
                    // button mode.
                    if (myItem.IsMouseInclude)
                        g.DrawString(myItem.PageItem.Title, m_HoverFont,
                                m_NormalBrush, tRect, m_TitleFormat);
                    else
                        g.DrawString(myItem.PageItem.Title, this.Font,
                                m_NormalBrush, tRect, m_TitleFormat);
                }

                if (myItem.PageItem.State == PageItemState.New)
                    g.DrawImage(m_Image, myItem.StateRect);
            }
        }

        //固定方法调用
        private void ExecFixedButtonClick()
        {
            if (m_OnSuspendedItem.PageItem == null) return;
            if (m_OnSuspendedItem.PageItem.IsAsyncClick)
            {
                // With no async handler attached, the click is ignored and the item never enters
                // the Wait state.
                if (this.AfterClickPageItemAsync == null) return;
                m_OnSuspendedItem.WaiteBox.Visible = true;
                // Wait makes OnMouseClick ignore this item until EndClickEvent sets it back to
                // Normal.
                m_OnSuspendedItem.PageItem.State = PageItemState.Wait;
                this.Invalidate();

                PageItemClickEventHandle pce =new PageItemClickEventHandle(this.AfterClickPageItemAsync);
                // The handler runs on a thread-pool thread. The item travels as the async state,
                // so the callback restores that exact item even if the hover has moved on.
                pce.BeginInvoke(
                    m_OnSuspendedItem.PageItem,
                    new AsyncCallback(this.EndClickEvent),
                    this.m_OnSuspendedItem);
            }
            else
            {
                if (this.AfterClickPageItem == null) return;
                this.AfterClickPageItem(this.m_OnSuspendedItem.PageItem);
                // A probe at (-1,-1) is used after the click in place of a real mouse position.
                m_OnSuspendedItem.IsInclude(-1, -1);
                this.Invalidate();
            }
        }

        private void EndClickEvent(IAsyncResult ar)
        {
            Exception error = null;
            // EndInvoke is called to finish the call and collect any exception the handler threw,
            // which is then shown on the UI thread.
            try { ((PageItemClickEventHandle)((AsyncResult)ar).AsyncDelegate).EndInvoke(ar); }
            catch (Exception ex) { error = ex; }
            DrawItemAbstract myItem = ar.AsyncState as DrawItemAbstract;
            if (myItem == null) return;

            // The state is reset on the worker thread; only the wait box, repaint and error box
            // are passed to the UI thread.
            myItem.PageItem.State = PageItemState.Normal;
            AnonymityEventHandle ae = new AnonymityEventHandle(() =>
                {
                    myItem.WaiteBox.Visible = false;
                    this.Invalidate();
                    if (error != null) UMessageBox.Exception(error);
                });

            // If the control's handle no longer exists, the wait box stays as it is and any error
            // is not shown.
            if(this.Created) this.Invoke(ae);
            myItem.IsInclude(-1, -1);
        }

        private void ExecCustomButtonClick()
        {
            // A Custom item with no CmdText does nothing.
            if (String.IsNullOrEmpty(m_OnSuspendedItem.PageItem.CmdText)) return;

            // The wait cursor covers only the synchronous start. If Process.Start throws, the
            // cursor stays WaitCursor and the exception goes to OnMouseClick's handler.
            this.Cursor = Cursors.WaitCursor;
            System.Diagnostics.Process.Start(m_OnSuspendedItem.PageItem.CmdText);
            this.Cursor = Cursors.Default;
        }

        //拖放功能
        private void DragDropFunction(MouseEventArgs e)
        {
            // Refuses to flip while a previous flip is still marked by IsSwitch.
            if (MainControl.IsSwitch) return;
            int pageno = 0;

            //左边框
            if (e.Location.X <= 15)
            {
                // Pages are numbered from 0. Example: PageNo 2 of TotalPage 5 flips to 1 on the
                // left edge and 3 on the right; on page 4 the right edge does nothing.
                if (this.PageNo == 0) return;
                pageno = this.PageNo - 1 ;
            }
            else if (e.Location.X >= this.Right - 15)
            {
                if (this.PageNo == TotalPage - 1) return;
                pageno = this.PageNo + 1;
            }
            else return;

            //翻页后方法调用
            this.Cursor = Cursors.Arrow;
            // Set before raising AfterFeedPage so that later mouse moves cannot start another flip
            // until the cursor leaves the edge.
            this.MainControl.IsSwitch = true;
            MPagingParam pp = new MPagingParam()
            {
                DrawItem = this.m_DragMoveItem,
                OffsetX = m_OffsetX,
                OffsetY = m_OffsetY
            };
            if (this.AfterFeedPage != null)
                this.AfterFeedPage(pageno, pp);
            // Mouse capture is released and the local drag ends; a receiving panel continues the
            // drag through DoPagingDrag.
            this.Capture = false;
            m_InDragDrop = false;
            m_DragMoveItem = null;
        }

        #endregion //私有方法

        #region 公有方法

        public void ShowToolTip(string msg)
        {
            m_MyToolTip.Hide(this);
            // Hiding first restarts the tip, so a new message replaces a visible one; it stays up
            // for 2000 ms.
            m_MyToolTip.Show(msg, this, 2000);
        }

        public void DoPagingDrag()
        {
            this.m_DragMoveItem = this.PagingParam.DrawItem;
            this.m_OffsetX = this.PagingParam.OffsetX;
            this.m_OffsetY = this.PagingParam.OffsetY;
            this.m_InDragDrop = true;
            // Capturing the mouse keeps move and release events coming to this panel while the
            // button is still held from the previous page.
            this.Capture = true;
        }
        #endregion //公有方法
    }
}
