/*
 * Holds the layout of one page item drawn on a PagePanel: rectangles for the whole item, its
 * picture, title and state text, together with the item data and the owning panel. IsInclude
 * hit-tests a panel point and stores the result in IsMouseInclude, which asks the panel for a
 * tooltip when the pointer first enters. SetImageSizeMode derives ImageRect from the picture size
 * and ImagePosition. In Zoom mode it first shrinks ImagePosition to the picture's aspect ratio.
 * PageItem and BindPanel must be assigned before these members are used.
 */
using BRIRITOR.Common;
using BRIRITOR.Common.Drawing;
using BRIRITOR.UStyle.StyleManage;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BRIRITOR.UStyle.PageContainerEx
{
    /// <summary>
    /// Position, SelectRect, SelectPath, TitleRect and StateRect are assigned only by subclasses
    /// through their protected setters.
    /// </summary>
    internal abstract class DrawItemAbstract
    {
        private bool m_IsMouseInclude = false;
        /// <summary>
        /// Stays null until WaiteBox is first read.
        /// </summary>
        private PictureBox m_WaiteBox = null;

        public DrawItemAbstract(int left, int top, int width, int height)
        {
        }

        /// <summary>
        /// 项整体位置
        /// </summary>
        public Rectangle Position { get; protected set; }
     
        /// <summary>
        /// 大图背景矩形
        /// </summary>
        public Rectangle SelectRect { get; protected set; }

        /// <summary>
        /// 大图矩形路径
        /// </summary>
        public GraphicsPath SelectPath { get; protected set; }

        /// <summary>
        /// 最大图绘制位置，大小是SelectRect的宽度和高度-6
        /// </summary>
        public Rectangle ImagePosition { get; protected set; }

        /// <summary>
        /// 大图绘制区域
        /// 最大类型绘制区域
        /// </summary>
        public Rectangle ImageRect { get; protected set; }

        /// <summary>
        /// 大图绘制方式
        /// </summary>
        public PictureBoxSizeMode SizeMode { get; protected set; }

        /// <summary>
        /// 绘制标题的位置
        /// </summary>
        public Rectangle TitleRect { get; protected set; }

        /// <summary>
        /// 状态说明绘制区域
        /// </summary>
        public Rectangle StateRect { get; protected set; }

        /// <summary>
        /// 要绘制的项参数
        /// </summary>
        public MPageItem PageItem { get; set; }

        /// <summary>
        /// 当前项所属的Panel
        /// </summary>
        public PagePanel BindPanel { get; set; }

        /// <summary>
        /// 获取当前项的鼠标是否移上去了
        /// </summary>
        public bool IsMouseInclude
        {
            get
            {
                return m_IsMouseInclude;
            }
            internal set
            {
                // The tooltip is shown only on a change from false to true, so repeated hits while
                // the pointer stays inside don't show it again.
                if (m_IsMouseInclude != value
                    && value)
                {
                    // Throws if BindPanel or PageItem is still null.
                    this.BindPanel.ShowToolTip(PageItem.Hint);
                }
                m_IsMouseInclude = value;
            }
        }

        public PictureBox WaiteBox
        {
            get
            {
                // Built on the first read and added once to the panel's Controls; later reads
                // return the same box.
                if (m_WaiteBox == null)
                {
                    m_WaiteBox = CreateWaiteBox();
                    BindPanel.Controls.Add(m_WaiteBox);
                }
                return m_WaiteBox;
            }
        }

        /// <summary>
        /// 判断点是否在项内
        /// </summary>
        /// <param name="x">相对于项所属Panel的x坐标</param>
        /// <param name="y">相对于项所属Panel的y坐标</param>
        /// <returns></returns>
        public bool IsInclude(int x, int y)
        {
            // Assigning through the setter means every hit-test also drives the tooltip.
            IsMouseInclude = Position.Contains(x, y);
            return IsMouseInclude;
        }

        /// <summary>
        /// 设置项的图像呈现方式
        /// </summary>
        /// <param name="sizeMode"></param>
        public void SetImageSizeMode(PictureBoxSizeMode sizeMode)
        {
            int ix;
            int iy;
            // Every case except the default reads PageItem.Image, so a picture must be set.
            switch (sizeMode)
            {
                case PictureBoxSizeMode.CenterImage:
                    // Takes the middle ImagePosition-sized part of the picture; a 200x100 picture
                    // with an 80x60 ImagePosition gives (60,20,80,60), and a picture smaller than
                    // ImagePosition gives negative offsets.
                    ix = (PageItem.Image.Width - this.ImagePosition.Width) / 2;
                    iy = (PageItem.Image.Height - this.ImagePosition.Height) / 2;
                    ImageRect = new Rectangle(ix, iy, ImagePosition.Width, ImagePosition.Height);
                    break;
                case PictureBoxSizeMode.Zoom:
                    // ImagePosition is fitted to the picture's ratio first, so the whole picture
                    // maps onto it undistorted.
                    ReSetImagePosition();
                    ImageRect = new Rectangle(0, 0, PageItem.Image.Width, PageItem.Image.Height);
                    break;
                case PictureBoxSizeMode.StretchImage:
                    // ImagePosition is left as is, so the whole picture is stretched over it.
                    ImageRect = new Rectangle(0, 0, PageItem.Image.Width, PageItem.Image.Height);
                    break;
                default:
                    ImageRect = new Rectangle(0, 0, ImagePosition.Width, ImagePosition.Height);
                    break;
            }
        }

        protected virtual PictureBox CreateWaiteBox()
        {
            PictureBox box = new PictureBox();
            box.BackColor = Color.Transparent;
            box.SizeMode = PictureBoxSizeMode.StretchImage;
            box.Size = new Size(32, 32);
            box.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.PageItem_Wait);
            // Centres the 32x32 box on ImagePosition as it is at creation time; (10,10,100,80)
            // gives (44,34). A later Zoom fit does not move it.
            int ix = ImagePosition.Left + (ImagePosition.Width - 32) / 2;
            int iy = ImagePosition.Top + (ImagePosition.Height - 32) / 2;
            box.Location = new Point(ix, iy);
            return box;
        }

        private void ReSetImagePosition()
        {
            // Both sides are cast to float so a 3x2 picture gives 1.5, not 1.
            float xy = (float)PageItem.Image.Width / (float)PageItem.Image.Height;
            // The side of ImagePosition that limits the fit is kept and the other side follows the
            // picture's width/height ratio, centred. For example, a box of (0,0,80,100) with a 200x100
            // picture becomes (0,30,80,40). ImagePosition is replaced, so each call starts from
            // its current value.
            if (ImagePosition.Width < xy * ImagePosition.Height)
            {
                // Truncating to int can lose a pixel; 80 / 1.5 gives 53.
                int height = (int)(ImagePosition.Width / xy);
                int width = ImagePosition.Width;
                ImagePosition = new Rectangle(
ImagePosition.Left,
ImagePosition.Top + (ImagePosition.Height - height) / 2,
width, height);
            }
            else
            {
                int width = (int)(xy * ImagePosition.Height);
                int height = ImagePosition.Height;
                ImagePosition = new Rectangle(
ImagePosition.Left + (ImagePosition.Width - width) / 2,
ImagePosition.Top,
width, height);
            }
        }
    }
}
