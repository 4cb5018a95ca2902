using System.Drawing;
using System.Windows.Forms;

namespace BRIRITOR.UStyle.PageContainerEx
{
    /// <summary>
    /// 绘制项参数
    /// </summary>
    internal class MDrawItemParam
    {
        /// <summary>
        /// 所在页的绘图对象
        /// </summary>
        public Graphics MyGraphics { get; set; }

        /// <summary>
        /// 项文本字体
        /// </summary>
        public Font ItemTextFont { get; set; }

        /// <summary>
        /// 要绘制的项
        /// </summary>
        public MPageItem PageItem { get; set; }

        /// <summary>
        /// 图片显示方式
        /// </summary>
        public PictureBoxSizeMode SizeMode { get; set; }
    }
}
