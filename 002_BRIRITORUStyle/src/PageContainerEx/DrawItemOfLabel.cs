using BRIRITOR.UStyle.StyleManage;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace BRIRITOR.UStyle.PageContainerEx
{
    internal class DrawItemOfLabel : DrawItemAbstract
    {
        /// <summary>
        ///     初始化 <see cref="DrawItemOfLabel"/> 的一个新实例。
        /// </summary>
        /// <param name="left">
        ///     左边距
        ///     <br />
        /// </param>
        /// <param name="top">
        ///     顶部距离
        ///     <br />
        /// </param>
        /// <param name="width">
        ///     宽度
        ///     <br />
        /// </param>
        /// <param name="height">
        ///     高度
        ///     <br />
        /// </param>
        /// <param name="myParam">
        ///     我的参数
        ///     <br />
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DrawItemOfLabel(int left, int top, int width, int height, MDrawItemParam myParam)
            : base(left, top, width, height)
        {
            base.PageItem = myParam.PageItem;
            base.SizeMode = myParam.SizeMode;
            int num = left + 4;
            int num2 = top + 4;
            int num3 = width - 8;
            int num4 = height - 8;
            base.Position = new Rectangle(num, num2, num3, num4);
            // The image is a square whose side equals the inner height, at the left end.
            base.ImagePosition = new Rectangle(num, num2, num4, num4);
            // A fixed sample string is measured, so the row height never depends on the title.
            SizeF sizeF = myParam.MyGraphics.MeasureString("我是测试文字", myParam.ItemTextFont);
            base.TitleRect = new Rectangle(num + 5, num2 + 2, num3 - 14, (int)sizeF.Height);
            Bitmap bitmap = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.PageItem_New) as Bitmap;
            // The badge sits 12 px in from the title's right end, on the same top line.
            base.StateRect = new Rectangle(base.TitleRect.Left + base.TitleRect.Width - 12, base.TitleRect.Top, bitmap.Width, bitmap.Height);
        }
    }
}
