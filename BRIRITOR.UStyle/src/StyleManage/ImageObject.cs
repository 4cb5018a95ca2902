/*
 * Wraps a bitmap that holds Count frames of equal width placed side by side, together with a
 * drawing rectangle supplied by the caller. The bitmap comes either from an embedded resource of
 * the executing assembly, found by its exact name, or from a new Bitmap built from a given Image.
 * Whenever the bitmap exists, Width is the width of one frame and Height is the full image height.
 * The finalizer disposes the bitmap.
 */
using System.Drawing;
using System.IO;
using System.Reflection;

namespace BRIRITOR.UStyle.StyleManage
{
    /// <summary>
    /// 资源图片对象
    /// </summary>
    public class ImageObject
    {
        /// <summary>
        /// 析构ImageObject
        /// </summary>
        ~ImageObject()
        {
            if (ButtonBackImage != null)
                ButtonBackImage.Dispose();
        }
        #region 构造方法...
        /// <summary>
        /// 创建新的实例。
        /// </summary>
        /// <param name="bitmapPath">资源图片地址</param>
        /// <param name="count">拷贝绘图数（属性）</param>
        /// <param name="drawRectangle">控件还原矩形</param>
        public ImageObject(string bitmapPath, int count, Rectangle drawRectangle)
        {
            Count = count;
            ControlRectangle = drawRectangle;
            // If no resource has exactly this name, the bitmap stays null and Width and Height
            // keep their default of 0.
            ButtonBackImage = GetResBitmap(bitmapPath);
            if (ButtonBackImage != null)
            {
                // Integer division truncates, so a 401 pixel strip with Count 4 gives frames 100
                // pixels wide; a Count of 0 throws DivideByZeroException.
                Width = ButtonBackImage.Width / Count;
                Height = ButtonBackImage.Height;
            }
        }
        /// <summary>
        /// 创建新的实例。
        /// </summary>
        /// <param name="buttonImage">窗体资源图片</param>
        /// <param name="imageCount">拷贝绘图数</param>
        public ImageObject(Image buttonImage, int imageCount)
        {
            Count = imageCount;
            ControlRectangle = Rectangle.Empty;
            ButtonBackImage = new Bitmap(buttonImage);
            if (ButtonBackImage != null)
            {
                Width = ButtonBackImage.Width / Count;
                Height = ButtonBackImage.Height;
            }
        }
        /// <summary>
        /// 创建新的实例。
        /// </summary>
        /// <param name="buttonImage">窗体资源图片</param>
        /// <param name="imageCount">拷贝绘图数</param>
        /// <param name="drawRectangle">控件还原矩形</param>
        public ImageObject(Image buttonImage, int imageCount, Rectangle drawRectangle)
        {
            Count = imageCount;
            ControlRectangle = drawRectangle;
            ButtonBackImage = new Bitmap(buttonImage);
            if (ButtonBackImage != null)
            {
                Width = ButtonBackImage.Width / Count;
                Height = ButtonBackImage.Height;
            }
        }
        #endregion
        #region 成员变量...
        public Bitmap ButtonBackImage { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        public int Count { get; private set; }
        public Rectangle ControlRectangle { get; private set; }
        #endregion
        #region 内部函数...
        /// <summary>
        /// Compares each manifest resource name with the path using ordinal, case-sensitive
        /// equality and opens the first match; it returns null when no name matches.
        /// </summary>
        private Stream FindStream(string bitmapPath)
        {
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            string[] files = myAssembly.GetManifestResourceNames();
            foreach (string file in files)
            {
                if (file == bitmapPath)
                {
                    return myAssembly.GetManifestResourceStream(file);
                }
            }
            return null;
        }
        private Bitmap GetResBitmap(string bitmapPath)
        {
            Stream myStream = FindStream(bitmapPath);
            // A missing resource gives null instead of an exception, and the constructor checks
            // for null before it computes sizes.
            if (myStream == null)
                return null;
            else
                return new Bitmap(myStream);
        }
        #endregion
    }
}
