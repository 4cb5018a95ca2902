/*
 * A skinned, owner-drawn ListView whose column headers and Details-view cells are painted with
 * images and colours from the current skin in SkinStyleManage. Setting OwnerDraw in the
 * constructors routes painting to OnDrawColumnHeader and OnDrawSubItem, which call the private
 * drawing helpers. Header metrics come from Win32 messages sent to the native header window. A
 * UListViewExHeader is attached when the handle is created and disposed when the handle is
 * destroyed. A static skin-change event triggers a repaint and is unsubscribed in Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle
{
    [ToolboxBitmap(typeof(ListView))]
    public class UListView : ListView, IUStyleList, IUStyle
    {
        #region 初始化
        /// <summary>
        /// Header helper bound to the current native header; null while no handle exists or the
        /// ListView has no header window.
        /// </summary>
        ControlEx.UListViewExHeader m_ExHeader;
        /// <summary>
        /// Fill for selected cells, built once from the skin's grid selection colour at
        /// construction.
        /// </summary>
        Brush m_SelectBrush;
        public UListView()
        {
            m_SelectBrush = new SolidBrush(SkinStyleManage.CurrentSkin.GridSelectionBackColor);

            InitializeComponent();
            InitControlStyle();
            BControlSecurity.ValidateLicense();
        }
        public UListView(IContainer container)
        {
            m_SelectBrush = new SolidBrush(SkinStyleManage.CurrentSkin.GridSelectionBackColor);

            // Registering with the container lets the container dispose this control along with
            // its other components.
            container.Add(this);

            InitializeComponent();
            InitControlStyle();
            BControlSecurity.ValidateLicense();
        }
        /// <summary>
        /// Listview的表头Handle
        /// </summary>
        internal IntPtr ExHeader
        {
            get
            {
                // LVM_GETHEADER returns the native header control's handle, or zero when the
                // ListView has none; it is queried afresh on each read.
                return WindowsAPI.SendMessage(this.Handle, WindowsAPI.LVM_GETHEADER, 0, 0);
            }
        }

        /// <summary>
        /// 列总数
        /// </summary>
        internal int ColumnCount
        {
            get
            {
                // Sent on each read, so the count tracks columns added or removed at run time.
                return (int)WindowsAPI.SendMessage(this.ExHeader, WindowsAPI.HDM_GETITEMCOUNT, 0, 0);
            }
        }
        /// <summary>
        /// ExHeader所占的区域
        /// </summary>
        internal Rectangle ExHeaderRect
        {
            get
            {
                WindowsAPI.RECT itemRect = new WindowsAPI.RECT();

                // 获取最后一个Column的区域
                IntPtr handle = this.ExHeader;
                // The header is asked for the display order of the last column, and that value is
                // used as the item to measure.
                int x = this.ColumnAtIndex(this.ColumnCount - 1);
                WindowsAPI.SendMessage(handle, WindowsAPI.HDM_GETITEMRECT, x, ref itemRect);

                // 将Header延长到整个控件
                int hdrWidth = itemRect.Right;
                WindowsAPI.GetWindowRect(handle, ref itemRect);
                // Moving the window rectangle to the origin converts it from screen to header
                // coordinates. For example, if the last column ends at 300 and the header is 500
                // wide, the result spans 300 to 500.
                WindowsAPI.OffsetRect(ref itemRect, -itemRect.Left, -itemRect.Top);
                itemRect.Left = hdrWidth;

                // 最终的矩阵
                return Rectangle.FromLTRB(itemRect.Left, itemRect.Top, itemRect.Right, itemRect.Bottom);
            }
        }
        /// <summary>
        /// 是否为设计模式
        /// </summary>
        internal bool DesignMode
        {
            get
            {
                // Exposes the protected base DesignMode to other types in this assembly.
                return base.DesignMode;
            }
        }

        void SkinStyleManage_AfterStyleModeChanged(object sender, EventArgs e)
        {
            // Repaints so that every header and cell is drawn again with the newly active skin's
            // images and colours.
            this.Refresh();
        }
        #endregion

        #region 公共属性
        /// <summary>
        /// 定义当前组件的类型
        /// </summary>
        [Browsable(false)]
        [Category("UStyle控件集")]
        [Description("定义当前组件的类型")]
        public ControlTypes ControlType
        {
            get { return ControlTypes.UListView; }
        }

        public bool IsEmptyValue(bool includeHide = false)
        {
            // A list counts as empty when it has no items.
            return this.Items.Count == 0;
        }
        #endregion

        #region 重写事件
        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            base.OnDrawColumnHeader(e);
            var g = e.Graphics; // the event's Graphics is the caller's: Mono paints on with it after the event
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;

                // The background goes first so that the icon and text are drawn on top of it.
                this.DrawColumnHeaderBackground(g, e.Bounds);
                this.DrawColumnHeaderImageAndText(g, e);
            }
        }
        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            base.OnDrawItem(e);

            if (this.View == View.Details)
            {
            }
        }
        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            base.OnDrawSubItem(e);

            if (e.ItemIndex == -1) return;
            if (!(this.View == View.Details)) return;

            var g = e.Graphics; // the event's Graphics is the caller's: Mono paints on with it after the event
            {
                // The checkbox and icon are drawn first because their results decide how far the
                // background and text are shifted right. Those offsets keep the selection fill
                // from covering the checkbox or icon.
                bool hasCheck = this.DrawListItemCheckBox(g, e);
                bool hasImage = this.DrawListItemImage(g, e);

                this.DrawListItemBackground(g, e, hasCheck, hasImage);
                this.DrawListItemText(g, e, hasCheck, hasImage);
            }
        }
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // Without a native header there is nothing to extend, so no helper is created. The
            // null check prevents a second helper when this runs again.
            if (this.ExHeader == IntPtr.Zero) return;
            if (m_ExHeader == null) m_ExHeader = new ControlEx.UListViewExHeader(this);
        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            if (m_ExHeader != null)
            {
                // Disposing and clearing the helper here means a recreated handle gets a fresh
                // helper bound to the new header window.
                m_ExHeader.Dispose();
                m_ExHeader = null;
            }
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 初始化控件属性
        /// </summary>
        void InitControlStyle()
        {
            try
            {
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                // OwnerDraw routes all painting through the OnDraw overrides above. The
                // double-buffer styles reduce flicker while the cells are repainted.
                this.OwnerDraw = true;

                // The event is static, so the subscription lasts until Dispose removes it.
                SkinStyleManage.AfterStyleModeChanged += new EventHandler(SkinStyleManage_AfterStyleModeChanged);
            }
            catch
            { }
        }

        /// <summary>
        /// 从列的序号，获取列的真正索引值
        /// </summary>
        /// <param name="columnIndex"></param>
        /// <returns></returns>
        int ColumnAtIndex(int columnIndex)
        {
            // Asks the header for the item at columnIndex with only the order field requested, and
            // returns that item's display order (iOrder) from the first successful reply. Returns
            // 0 if no reply succeeds or there are no columns.
            WindowsAPI.HDITEM lvhdi = new WindowsAPI.HDITEM();

            // HDI_ORDER
            lvhdi.mask = 128;

            for (int index = 0; index < this.ColumnCount; index++)
            {
                // HDM_GETITEMA
                var resultPtr = WindowsAPI.SendMessage(this.ExHeader, 4611, columnIndex, ref lvhdi);
                if (resultPtr != IntPtr.Zero)
                {
                    return lvhdi.iOrder;
                }
            }
            return 0;
        }
        #endregion

        #region 绘制处理
        /// <summary>
        /// 绘制列头的背景
        /// </summary>
        /// <param name="g"></param>
        /// <param name="myRect"></param>
        internal void DrawColumnHeaderBackground(Graphics g, Rectangle myRect, bool isExtend = false)
        {
            // Empty or inverted rectangles are skipped, so zero-width columns draw nothing.
            if (myRect.Width <= 0 || myRect.Height <= 0) return;

            SkinDrawManage.DrawImageByTabPage(g, SkinStyleManage.CurrentSkin.CurrentGridViewHeader, myRect, 1);

            // The border line always runs from y = 0 to the rectangle's height, so it assumes the
            // header starts at the top of the drawing surface.
            g.DrawLine(SkinStyleManage.CurrentSkin.GridBorderColor, myRect.X, 0, myRect.X, myRect.Height);

            // With isExtend, a closing line is also drawn at Right - 1, which keeps it inside the
            // rectangle.
            if (isExtend) g.DrawLine(SkinStyleManage.CurrentSkin.GridBorderColor, myRect.Right - 1, 0, myRect.Right - 1, myRect.Height);
        }

        /// <summary>
        /// 绘制Cloumn的Icon和文字
        /// </summary>
        /// <param name="g"></param>
        /// <param name="e"></param>
        void DrawColumnHeaderImageAndText(Graphics g, DrawListViewColumnHeaderEventArgs e)
        {
            Rectangle r = e.Bounds;
            // Text is inset 3 pixels on each side. For example, bounds X = 100 and Width = 80 give
            // a text area starting at X = 103 that is 74 wide.
            Rectangle textRect = new Rectangle(r.X + 3, r.Y, r.Width - 6, r.Height);
            
            if (e.Header.ImageList != null)
            {
                Image img = e.Header.ImageIndex == -1 ? null : e.Header.ImageList.Images[e.Header.ImageIndex];
                if (img != null)
                {
                    // The icon is a square sized to the header height minus 4. Continuing the
                    // example with a height of 24, it is 20×20 at X = 103, and the text then
                    // starts at 126 and is 54 wide.
                    Rectangle imgRect = new Rectangle(r.X + 3, r.Y + 2, r.Height - 4, r.Height - 4);
                    g.DrawImage(img, imgRect);

                    textRect.X = imgRect.Right + 3;
                    textRect.Width -= imgRect.Width;
                }
            }
            var noClipTextFlags = GetTextFormatFlag(e.Header);
            TextRenderer.DrawText(g, e.Header.Text, e.Font, textRect, e.ForeColor, noClipTextFlags);
        }
        /// <summary>
        /// 绘制文件项前的CheckBox
        /// </summary>
        /// <param name="g"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        bool DrawListItemCheckBox(Graphics g, DrawListViewSubItemEventArgs e)
        {
            // A checkbox is drawn only in the first column and only when CheckBoxes is on.
            if (!this.CheckBoxes) return false;

            Rectangle rect = e.Bounds;
            if (e.ColumnIndex != 0) return false;

            rect.X += 4;
            // Centres the skin's checkbox image vertically. For example, a row 20 high and an
            // image 14 high give an offset of 3.
            rect.Y += (rect.Height - SkinStyleManage.CurrentSkin.CurrentCheckBox.Height) / 2;
            rect.Width = SkinStyleManage.CurrentSkin.CurrentCheckBox.Width;
            rect.Height = SkinStyleManage.CurrentSkin.CurrentCheckBox.Height;

            // Checked items and unchecked items pass different image indexes, 5 and 1, to the skin
            // drawing routine.
            int buttonIndex = e.Item.Checked ? 5 : 1;
            SkinDrawManage.DrawImageByOriginal(g, SkinStyleManage.CurrentSkin.CurrentCheckBox, rect, buttonIndex);

            return true;
        }

        /// <summary>
        /// 绘制文件项前的ListIcon
        /// </summary>
        /// <param name="g"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        bool DrawListItemImage(Graphics g, DrawListViewSubItemEventArgs e)
        {
            if (e.ColumnIndex != 0) return false;

            ListViewItem item = e.Item;
            if (item.ImageList == null) return false;

            int imageIndex = -1;

            // ImageIndex takes precedence over ImageKey. An ImageKey that is not found in the
            // ImageList means no icon is drawn.
            if (item.ImageIndex != -1)
            {
                imageIndex = item.ImageIndex;
            }
            else if (!string.IsNullOrEmpty(item.ImageKey))
            {
                imageIndex = item.ImageList.Images.IndexOfKey(item.ImageKey);
                if (imageIndex == -1) return false;
            }
            else
            {
                return false;
            }

            Rectangle iconRectangle = item.GetBounds(ItemBoundsPortion.Icon);
            // Shrinking the height by one keeps the icon just inside the row.
            iconRectangle.Height -= 1;

            bool isItemSelected = (e.ItemState & ListViewItemStates.Selected) != 0;

            if (isItemSelected)
            {
                // ILD_SELECTED asks the image list for a highlighted version of the icon. The
                // returned handle is destroyed right after drawing so that the native icon is
                // released.
                IntPtr icon = WindowsAPI.ImageList_GetIcon(e.Item.ImageList.Handle, imageIndex, (int)WindowsAPI.ImageListDrawItemConstants.ILD_SELECTED);
                g.DrawIcon(Icon.FromHandle(icon), iconRectangle);
                WindowsAPI.DestroyIcon(icon);
            }
            else
            {
                Image img = item.ImageList.Images[imageIndex];
                g.DrawImage(img, iconRectangle, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);
            }

            return true;
        }

        /// <summary>
        /// 绘制文件项的背景
        /// </summary>
        /// <param name="g"></param>
        /// <param name="e"></param>
        /// <param name="hasCheck"></param>
        /// <param name="hasImage"></param>
        void DrawListItemBackground(Graphics g, DrawListViewSubItemEventArgs e, bool hasCheck, bool hasImage)
        {
            bool isItemSelected = (e.ItemState & ListViewItemStates.Selected) != 0;
            bool isFirstColumn = e.ColumnIndex == 0;

            Rectangle drawRect = e.Bounds;
            // The checkbox offset is its width plus 9, which matches the 4-pixel left inset used
            // when drawing the checkbox plus padding. With a 13-wide box the fill starts 22 pixels
            // in, and an icon adds another 20 for a total of 42.
            if (hasCheck)
            {
                drawRect.X += SkinStyleManage.CurrentSkin.CurrentCheckBox.Width + 9;
                drawRect.Width -= SkinStyleManage.CurrentSkin.CurrentCheckBox.Width + 9;
            }
            if (hasImage)
            {
                drawRect.X += 20;
                drawRect.Width -= 20;
            }

            // With FullRowSelect every cell of a selected row is filled; otherwise only the first
            // column is.
            if (isItemSelected && (this.FullRowSelect || !this.FullRowSelect && isFirstColumn))
            {
                g.FillRectangle(m_SelectBrush, drawRect);
            }
        }

        /// <summary>
        /// 绘制文件项的文字
        /// </summary>
        /// <param name="g"></param>
        /// <param name="e"></param>
        /// <param name="hasCheck"></param>
        /// <param name="hasImage"></param>
        void DrawListItemText(Graphics g, DrawListViewSubItemEventArgs e, bool hasCheck, bool hasImage)
        {
            Rectangle drawRect = e.Bounds;

            TextFormatFlags flags = this.GetTextFormatFlag(e.Header);

            if (hasCheck)
            {
                drawRect.X += SkinStyleManage.CurrentSkin.CurrentCheckBox.Width + 9;
            }

            // An icon is drawn only in the first column, so this branch draws the item's own text.
            // Other cells use the subitem's text, font and colour with a 3-pixel inset.
            if (hasImage)
            {
                drawRect.X += 20;
                TextRenderer.DrawText(g, e.Item.Text, e.Item.Font, drawRect, e.Item.ForeColor, flags);
            }
            else
            {
                drawRect.X += 3;
                TextRenderer.DrawText(g, e.SubItem.Text, e.SubItem.Font, drawRect, e.SubItem.ForeColor, flags);
            }
        }

        /// <summary>
        /// 获取字符的样式
        /// </summary>
        /// <param name="myHeader"></param>
        /// <returns></returns>
        TextFormatFlags GetTextFormatFlag(ColumnHeader myHeader)
        {
            // Text is single-line, vertically centred, shows '&' literally and gets an ellipsis
            // when cut. Only the horizontal alignment depends on the column.
            TextFormatFlags textFlags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;

            switch (myHeader.TextAlign)
            {
                case HorizontalAlignment.Center:
                    textFlags |= TextFormatFlags.HorizontalCenter;
                    break;

                case HorizontalAlignment.Right:
                    textFlags |= TextFormatFlags.Right;
                    break;

                case HorizontalAlignment.Left:
                    // Default adds no bits, so left alignment is what the base flags already
                    // produce.
                    textFlags |= TextFormatFlags.Default;
                    break;
            }

            return textFlags;
        }
        #endregion

        #region 生成的方法
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing the handler from the static event stops it from keeping this control
                // reachable after disposal.
                SkinStyleManage.AfterStyleModeChanged -= new EventHandler(SkinStyleManage_AfterStyleModeChanged);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        #region IUStyle 成员

        bool IUStyle.Focus()
        {
            // The explicit interface member forwards to the ListView's own Focus, so callers that
            // hold an IUStyle get the standard focus behaviour.
            return base.Focus();
        }

        #endregion
    }
}
