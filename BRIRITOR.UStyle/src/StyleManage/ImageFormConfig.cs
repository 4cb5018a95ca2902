/*
 * Holds a form's background image and the values derived from it for painting. Loading an image,
 * from a file or from an Image, wraps a copy of it in an ImageObject. The load then puts the
 * image's dominant colour from its right edge into MainTone and MainToneBrush and calls
 * RefreshConfig. RefreshConfig rebuilds the semi-transparent white TranslucentBrush from
 * AlphaValue and raises OnImageFormInvalidate so that listeners can repaint. Changing AlphaValue
 * also goes through RefreshConfig, and the finalizer disposes the image and the translucent brush.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace BRIRITOR.UStyle.StyleManage
{
    /// <summary>
    /// 窗体背景图片配置对象
    /// </summary>
    public class ImageFormConfig
    {
        private FormImageTypes m_FormImageType = FormImageTypes.Normal;
        private FormImageAligns m_FormImageAlign = FormImageAligns.LeftTop;
        private ImageObject m_CurrentFormImage;
        /// <summary>
        /// This is the alpha of TranslucentBrush and must be 0 to 255, as Color.FromArgb requires;
        /// 125 makes the white overlay about half opaque.
        /// </summary>
        private int m_AlphaValue = 125;
        /// <summary>
        /// 析构ImageFormConfig
        /// </summary>
        ~ImageFormConfig()
        {
            if (BackImage != null)
                BackImage.Dispose();
            m_CurrentFormImage = null;
            if (TranslucentBrush != null)
                TranslucentBrush.Dispose();
        }
        #region 主要属性和事件...
        /// <summary>
        /// 当前窗体对象
        /// </summary>
        internal ImageObject CurrentFormImage
        {
            get
            {
                // BackImage returns null when no image has been loaded, but this getter throws.
                if (m_CurrentFormImage == null)
                    throw new UStyleException(BRIRITOR.Common.ExceptionType.NullException, "请先设置背景图片！");
                return m_CurrentFormImage;
            }
        }
        /// <summary>
        /// 半透的画刷
        /// </summary>
        internal SolidBrush TranslucentBrush { get; set; }
        /// <summary>
        /// 窗体背景图片的类型...
        /// </summary>
        public FormImageTypes FormImageType
        {
            get { return m_FormImageType; }
            set { m_FormImageType = value; }
        }
        /// <summary>
        /// 窗体背景图片的显示位置...
        /// </summary>
        public FormImageAligns FormImageAlign
        {
            get { return m_FormImageAlign; }
            set { m_FormImageAlign = value; }
        }
        /// <summary>
        /// 窗体背景图片的透明度...
        /// </summary>
        public int AlphaValue
        {
            get { return m_AlphaValue; }
            set
            {
                // If the value is unchanged, the brush is not rebuilt and the invalidate event is
                // not raised.
                if (m_AlphaValue == value)
                    return;
                m_AlphaValue = value;
                RefreshConfig();
            }
        }
        /// <summary>
        /// 窗体背景图主色系...
        /// </summary>
        public Color MainTone { get; private set; }
        /// <summary>
        /// 窗体背景图主色系 画刷...
        /// </summary>
        public SolidBrush MainToneBrush { get; private set; }
        /// <summary>
        /// 窗体背景图片对象...
        /// </summary>
        public Bitmap BackImage
        {
            get
            {
                if (m_CurrentFormImage == null)
                    return null;
                return m_CurrentFormImage.ButtonBackImage;
            }
        }
        /// <summary>
        /// 图片窗体发生变动时刷新发生的事件
        /// </summary>
        internal event NullParamVoidDelegate OnImageFormInvalidate;
        #endregion
        #region 主要方法...
        /// <summary>
        /// 加载窗体图片...
        /// </summary>
        public void LoadFormImage(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                throw new UStyleException(BRIRITOR.Common.ExceptionType.ArgumentNullException, "指定的图文件路径为空！");
            Image myImage = Image.FromFile(filePath);
            LoadFormImage(myImage);
        }
        /// <summary>
        /// 加载窗体图片...
        /// </summary>
        /// <param name="myImage"></param>
        public void LoadFormImage(Image myImage)
        {
            if (myImage == null)
                throw new UStyleException(BRIRITOR.Common.ExceptionType.ArgumentNullException, "图片对象为空！");
            // A count of 1 treats the whole image as a single frame, so the ImageObject's width
            // equals the image's width.
            m_CurrentFormImage = new ImageObject(myImage, 1);
            // m_CurrentFormImage was assigned on the line above, so this getter cannot throw here.
            MainTone = CalculateMainTone(CurrentFormImage.ButtonBackImage);//计算图片主色系
            MainToneBrush = new SolidBrush(MainTone);
            RefreshConfig();
        }
        /// <summary>
        /// 刷新配置。
        /// </summary>
        public void RefreshConfig()
        {
            // Each call creates a new brush in place of the old one; a value outside 0 to 255
            // makes Color.FromArgb throw before the event is raised.
            TranslucentBrush = new SolidBrush(Color.FromArgb(m_AlphaValue, Color.White));
            if (OnImageFormInvalidate != null) OnImageFormInvalidate();
        }
        /// <summary>
        /// 在图片右侧判断主色系
        /// </summary>
        /// <returns></returns>
        private Color CalculateMainTone(Bitmap myImage)
        {
            //以每种颜色出现的次数作为分组的标准
            Dictionary<Color, int> dictColor = new Dictionary<Color, int>();
            // Only the rightmost 20 columns are sampled, or every column when the image is
            // narrower than that; for a 100 by 50 image, columns 80 to 99 are read, which is 1000
            // pixels.
            for (int i = Math.Max(0, myImage.Width - 20); i < myImage.Width; i++)
            {
                for (int j = 0; j < myImage.Height; j++)
                {
                    Color currentColor = myImage.GetPixel(i, j);
                    // Colours are grouped by their exact ARGB value, so two shades that differ by
                    // one unit are counted separately.
                    if (dictColor.ContainsKey(currentColor))
                    {
                        dictColor[currentColor] += 1;
                    }
                    else
                    {
                        dictColor.Add(currentColor, 1);
                    }
                }
            }
            //找出重复出现次数最大的一个颜色。
            int iMaxValue = 0;
            Color mainTone = Color.Empty;
            foreach (var item in dictColor)
            {
                // Because the test is strictly greater-than, a tie keeps the colour met first in
                // dictionary order; an image with no pixels returns Color.Empty.
                if (item.Value > iMaxValue)
                {
                    iMaxValue = item.Value;
                    mainTone = item.Key;
                }
            }
            return mainTone;
        }
        #endregion
    }
}
