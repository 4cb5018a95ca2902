/*
 * Holds one list entry: its display text, an optional image and an arbitrary user object. Its
 * designer attributes let it be edited as an expandable object in a property grid. ToString
 * returns the text, which is what a list shows for the item.
 */
using System;
using System.ComponentModel;
using System.Drawing;
namespace BRIRITOR.UStyle.ControlEx
{
    /// <summary>
    /// 文件功能描述：列表子项
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UListBoxItem:IDisposable
    {
        #region 变量
        private string m_Text;
        private Image m_Image;
        private Object m_Tag;
        #endregion
        #region 构造函数
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public UListBoxItem()
        {
            // Matches the DefaultValue on Text, so the designer treats a new item's text as
            // unchanged.
            m_Text = "UListBoxItem";
        }
        public UListBoxItem(string text)
            : this(text, null)
        { }
        public UListBoxItem(string text, Image image)
        {
            m_Text = "UListBoxItem";
            // The text may be null, and ToString then returns null.
            m_Text = text;
            m_Image = image;
        }
        #endregion
        #region 属性
        /// <summary>
        /// 文本
        /// </summary>
        [Localizable(true)]
        [DefaultValue("UListBoxItem")]
        public string Text
        {
            set { m_Text = value; }
            get { return m_Text; }
        }
        /// <summary>
        /// 图像
        /// </summary>
        [DefaultValue(typeof(Image), "null")]
        public Image Image
        {
            set { m_Image = value; }
            get { return m_Image; }
        }
        /// <summary>
        /// 用户数据
        /// </summary>
        [Bindable(true)]
        [Localizable(false)]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [TypeConverter(typeof(StringConverter))]
        public Object Tag
        {
            // Tag is hidden from designer serialization and edited as a string, so a value is
            // normally set in code.
            set { m_Tag = value; }
            get { return m_Tag; }
        }
        #endregion
        #region 方法重写
        public override string ToString()
        {
            // A list that displays items through ToString shows this text.
            return m_Text;
        }
        #endregion
        #region 接口实现
        
        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Dispose only drops the references to the image and the tag; it does not call Dispose
            // on the image.
            m_Image = null;
            m_Tag = null;
        }
        #endregion
    }
}
