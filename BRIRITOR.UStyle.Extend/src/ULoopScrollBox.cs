/*
 * A vertical wheel-style picker that shows a looping list of strings with a fixed highlighted bar
 * in the middle of the control. Init must be called first: it stores the list and the odd
 * visible-row count, and sizes the bar, which the paint and click handlers use as their
 * "initialized" flag. Mouse wheel, clicks above or below the bar, and SetSelectRow move RowIndex,
 * wrapping around the ends of the list, and then invalidate. On each paint the bar is drawn, then
 * the selected item inside it (which also updates Current), then half the visible rows above and
 * half below, each wrapping around the list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;
using BRIRITOR.Common;
using BRIRITOR.UStyle.StyleManage;
using BRIRITOR.UStyle.Properties;

namespace BRIRITOR.UStyle
{
    public class ULoopScrollBox : UUserControl, IUStyle
    {
        #region 字段
        /// <summary>
        /// Cached lazily by SelectedRowFont; stays null until that getter first runs.
        /// </summary>
        private Font m_SelectedRowFont;
        private Color m_SelectedRowColor = Color.Black;
        private List<string> m_ItemCollect = null;
        private int m_MaxPage = 0;
        /// <summary>
        /// Stays Rectangle.Empty until Init runs, so painting and clicking are skipped before then.
        /// </summary>
        private Rectangle m_SelectedBar = Rectangle.Empty;
        /// <summary>
        /// Built once in Init from SelectedRowColor, so changing SelectedRowColor afterwards has no
        /// visible effect until Init is called again.
        /// </summary>
        private Brush m_SelectedRowBrush;
        #endregion

        #region 构造方法
        /// <summary>
        /// 初始化 <see cref="ULoopScrollBox"/> 类的新实例
        /// </summary>
        public ULoopScrollBox()
        {
            InitializeComponent();
        }
        #endregion

        #region 属性
        /// <summary>
        /// 获取当前控件的类型
        /// </summary>
        [Description("定义当前组件的类型")]
        [Category("UStyle控件集")]
        [Browsable(false)]
        public ControlTypes ControlType
        {
            get
            {
                return ControlTypes.ULoopScrollBox;
            }
        }

        /// <summary>
        /// 获取或设置控件当前选中的行号
        /// </summary>
        [Browsable(false)]
        [Category("UStyle控件集")]
        [Description("定义当前控件的行索引值")]
        [Localizable(true)]
        public int RowIndex
        {
            get; private set;
        }

        /// <summary>
        /// 获取与当前行相对应的值
        /// </summary>
        [Browsable(false)]
        [Category("UStyle控件集")]
        [Description("定义当前控件的行对应项")]
        [Localizable(true)]
        public string Current
        {
            get; private set;
        }

        /// <summary>
        /// 获取或设置当前选中行项的字体
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前选中行的文字字体")]
        [Localizable(true)]
        public Font SelectedRowFont
        {
            get
            {
                // The first read copies the control's current Font, so later changes to Font do
                // not reach the selected row.
                if (m_SelectedRowFont == null)
                    m_SelectedRowFont = Font;
                return m_SelectedRowFont;
            }
            set
            {
                m_SelectedRowFont = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置当前选中行项的文字画笔
        /// </summary>
        [Category("UStyle控件集")]
        [Localizable(true)]
        [Description("定义当前选中行的文字前景色")]
        [DefaultValue(typeof(Color), "Black")]
        public Color SelectedRowColor
        {
            get; set;
        }
        #endregion

        #region 事件
        /// <summary>
        /// <see cref="E:Control.Paint"/>事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            //View模式不可绘制
            if (DesignMode || m_SelectedBar == Rectangle.Empty)
                return;

            Graphics g = e.Graphics;
            // Order matters: the bar is filled first so the selected text is drawn on top of it,
            // and the selected-text step sets Current.
            PaintFixedSelectedBar(g);
            PaintSelectedItemText(g);
            PaintScrollItemText(g);
        }

        /// <summary>
        /// <see cref="E:Control.MouseClick"/>事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseClick(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseClick(e);
            //View模式不可绘制
            if (DesignMode || m_SelectedBar == Rectangle.Empty)
                return;
            // Position of the click measured in bar heights from the bar's top edge; values from 0
            // to 1 land on the bar itself and change nothing.
            float clickIndex = ((float)(e.Y - m_SelectedBar.Y) / (float)m_SelectedBar.Height);
            if (clickIndex >= 0 && clickIndex <= 1)
                return;

            // Casting truncates toward zero, so negative values need one more step down. For
            // example, with bar Y 79 and height 39, a click at Y 20 gives -1.51; truncation makes
            // it -1, and the check makes it -2, which is two rows above.
            int dis = (int)clickIndex;
            if (clickIndex < 0)
                if (clickIndex <= dis && clickIndex >= dis - 1)
                    dis--;

            RowIndex += dis;
            // A single add or subtract of Count brings the index back into range, because a click
            // can only reach the visible rows, which are at most half of maxPage away, and Init
            // requires Count >= maxPage.
            if (RowIndex > m_ItemCollect.Count - 1)
                RowIndex -= m_ItemCollect.Count;
            else if (RowIndex < 0)
                RowIndex = m_ItemCollect.Count + RowIndex;
            //重绘前景
            Invalidate();
        }

        /// <summary>
        /// <see cref="E:Control.MouseWheel"/>事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (m_ItemCollect == null)
                return;

            // Each notch moves exactly one row whatever the Delta size: scrolling down moves to
            // the next item, and scrolling up moves to the previous one, wrapping at both ends.
            if (e.Delta < 0)
            {
                RowIndex += 1;
                if (RowIndex > m_ItemCollect.Count - 1)
                    RowIndex = 0;
            }
            else
            {
                RowIndex -= 1;
                if (RowIndex < 0)
                    RowIndex = m_ItemCollect.Count - 1;
            }
            //重绘前景
            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Focus is taken on hover only when the OS major version is 5 or lower.
            if (Environment.OSVersion.Version.Major > 5) 
                return;
            Focus();
            
        }
        #endregion

        #region 公共成员
        /// <summary>
        /// 初始化所有循环滚动项
        /// </summary>
        /// <param name="myCollect"></param>
        /// <param name="maxPage">可见数</param>
        /// <param name="startIndex"></param>
        public void Init(List<string> myCollect, int maxPage, int startIndex = -1)
        {
            if (myCollect == null || myCollect.Count == 0)
                throw new UStyleException(ExceptionType.FailOperation, ResourcesEx.H_081);
            // An odd count lets the bar sit in the middle with the same number of rows above and
            // below it.
            if (maxPage % 2 != 1)
                throw new UStyleException(BRIRITOR.UStyle.Properties.ResourcesEx.H_082, ExceptionType.ReferencesEx);
            if (myCollect.Count < maxPage)
                throw new UStyleException(BRIRITOR.UStyle.Properties.ResourcesEx.H_083, ExceptionType.ReferencesEx);

            m_ItemCollect = myCollect;
            m_MaxPage = maxPage;
            // With the default 199 px height and maxPage 5, barH = 39 and barY = (199 - 39) / 2 -
            // 1 = 79, which centres the bar vertically.
            int barH = Height / maxPage;
            int barY = (Height - barH) / 2 - 1;
            m_SelectedBar = new Rectangle(0, barY, Width-3, barH);
            if (SelectedRowColor.IsEmpty)
                m_SelectedRowBrush = new SolidBrush(Color.Black);
            else
                m_SelectedRowBrush = new SolidBrush(SelectedRowColor);

            // With the default startIndex, maxPage 5 gives RowIndex = 5 / 2 + 1 = 3. A supplied
            // startIndex is not range-checked here.
            if (startIndex == -1)
                RowIndex = maxPage / 2 + 1;
            else
                RowIndex = startIndex;

            Invalidate();
        }

        /// <summary>
        /// 设置并重绘当前选中行的值
        /// 如未找到选中项，则不执行重绘操作
        /// </summary>
        /// <param name="myValue"></param>
        public void SetSelectRow(string myValue)
        {
            if (m_SelectedBar == Rectangle.Empty)
                return;

            // Uses ordinal string equality and picks the first match, so with duplicate entries
            // only the earliest one can be selected.
            int index = m_ItemCollect.FindIndex(mySub => mySub == myValue);
            if (index == -1)
                return;
            //记录索引
            RowIndex = index;
            Invalidate();
        }
        #endregion

        #region 私有成员
        private void PaintFixedSelectedBar(Graphics g)
        {
            //背景绘制
            float centerPos = 0.45f;
            // The bar takes its base colour from the active skin, so it follows skin changes on
            // each repaint.
            Color defColor = SkinStyleManage.CurrentSkin.GridSelectionBackColor;
            Rectangle gridRect = m_SelectedBar;
            using (LinearGradientBrush linBrush = new LinearGradientBrush(gridRect,
                Color.Transparent, Color.Transparent, LinearGradientMode.Vertical))
            {
                Color[] colors = new[]
                {
                    SkinDrawManage.GetColor(defColor, 0, 35, 24, 9),
                    SkinDrawManage.GetColor(defColor, 0, 13, 8, 3),
                    defColor,
                    SkinDrawManage.GetColor(defColor, 0, 68, 69, 54)
                };
                ColorBlend clrb = new ColorBlend();
                // The gradient stops sit at 0, 45%, 50% and 100% of the bar height, which makes a
                // sharp colour change just below the middle.
                clrb.Positions = new float[] { 0, centerPos, centerPos + .05f, 1 };
                clrb.Colors = colors;
                linBrush.InterpolationColors = clrb;
                //绘制渐变色
                g.FillRectangle(linBrush, gridRect);
            }
            // The translucent overlay on the top 45% is added only when the skin colour is fairly
            // opaque.
            if (defColor.A > 80)
            {
                Rectangle shadowRect = gridRect;
                shadowRect.Height = (int)(gridRect.Height * centerPos);
                g.FillRectangle(SkinDrawManage.BrushAlpha, shadowRect);
            }
            g.DrawRectangle(SkinStyleManage.CurrentSkin.BoderDefaultColor, gridRect);
            // Shrinking the rectangle by 1 px on every side draws the white inner line just inside
            // the skin border.
            gridRect.Inflate(-1, -1);
            g.DrawRectangle(Pens.White, gridRect);
        }

        private void PaintSelectedItemText(Graphics g)
        {
            // Current is set as a side effect of painting, so it reflects RowIndex only after a
            // repaint has happened.
            Current = m_ItemCollect[RowIndex];
            SizeF sF = g.MeasureString(Current, SelectedRowFont);
            // The text is centred horizontally across the bar width and vertically inside the bar;
            // the measured sizes are truncated to whole pixels.
            Point selectPoint = new Point((m_SelectedBar.Width - (int)sF.Width) / 2,
                m_SelectedBar.Y + (m_SelectedBar.Height - (int)sF.Height) / 2);
            g.DrawString(Current, SelectedRowFont, m_SelectedRowBrush, selectPoint);
        }

        private void PaintScrollItemText(Graphics g)
        {
            //做上侧
            int scrollIndex = RowIndex;
            // Draws maxPage / 2 rows above the bar, each moved up by one more bar height, and
            // steps backwards through the list, wrapping from 0 to the last item.
            for (int i = 0; i < m_MaxPage / 2; i++)
            {
                scrollIndex--;
                if (scrollIndex < 0)
                    scrollIndex = m_ItemCollect.Count - 1;

                string myValue = m_ItemCollect[scrollIndex];
                SizeF sF = g.MeasureString(myValue, Font);
                Point selectPoint = new Point((m_SelectedBar.Width - (int)sF.Width) / 2,
                    m_SelectedBar.Y + (m_SelectedBar.Height - (int)sF.Height) / 2 - (i + 1) * m_SelectedBar.Height);
                // Rows that are not selected always use the control Font and black text, whatever
                // the selected-row settings are.
                g.DrawString(myValue, Font, Brushes.Black, selectPoint);
            }

            //做下侧
            scrollIndex = RowIndex;
            // Mirrors the upper loop: it steps forward, wraps from the last item to 0, and moves
            // each row down by one more bar height.
            for (int i = 0; i < m_MaxPage / 2; i++)
            {
                scrollIndex++;
                if (scrollIndex > m_ItemCollect.Count - 1)
                    scrollIndex = 0;

                string myValue = m_ItemCollect[scrollIndex];
                SizeF sF = g.MeasureString(myValue, Font);
                Point selectPoint = new Point((m_SelectedBar.Width - (int)sF.Width) / 2,
                    m_SelectedBar.Y + (m_SelectedBar.Height - (int)sF.Height) / 2 + (i + 1) * m_SelectedBar.Height);
                g.DrawString(myValue, Font, Brushes.Black, selectPoint);
            }
        }
        #endregion

        #region 重写
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; base.Dispose must still run
            // afterwards.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 组件设计需要的属性

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ULoopScrollBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ULoopScrollBox";
            this.Size = new System.Drawing.Size(132, 199);
            this.ResumeLayout(false);

        }
        #endregion

        #region IUStyle 接口
        /// <summary>
        /// 得到焦点
        /// </summary>
        /// <returns>获取一个值，该值指示能否将焦点赋给该控件。“只”有当“能”的时候一定获取焦点，否则不一定。</returns>
        bool IUStyle.Focus()
        {
            // The explicit interface member forwards to Control.Focus and returns its result.
            return Focus();
        }
        #endregion
    }
}
