/*
 * Paints a message panel: an optional skin icon, a one-line type heading, centred body text and a
 * gray rule near the bottom edge. SetExceptionContent stores the two strings and the message type,
 * then lays out the heading and body rectangles from the current Width, Height and ShowIcon.
 * OnPaint only reads that stored state. Call SetExceptionContent after the control has its final
 * size and after ShowIcon is set, because later changes to either keep the old rectangles until it
 * is called again.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle.BaseControl
{
    /// <summary>
    /// 异常内容提示控件
    /// </summary>
    [ToolboxBitmap(typeof(ErrorProvider))]
    internal partial class ExceptionContent : UUserControl
    {
        #region 变量声明

        /// <summary>
        /// 异常类型
        /// </summary>
        private string m_ExceptionType;
        /// <summary>
        /// 异常内容
        /// </summary>
        private string m_ExceptionContent;
        /// <summary>
        /// 是否显示图标
        /// </summary>
        private bool m_ShowIcon;
        /// <summary>
        /// 消息类型枚举
        /// </summary>
        private MessageBoxTypes m_MessageBoxType;

        /// <summary>
        /// Created on first use by ContentFormat and then reused by every paint.
        /// </summary>
        private StringFormat m_ContentFormat;
        /// <summary>
        /// Filled on first read of ImageRectangle, while it is still empty.
        /// </summary>
        private Rectangle m_ImageRectangle;
        /// <summary>
        /// Set only by SetExceptionContent; they stay empty until that call.
        /// </summary>
        private Rectangle m_TextRectangle;
        private Rectangle m_TypeRectangle;

        #endregion

        #region 窗体构造器

        /// <summary>
        /// Starts with empty strings and the icon shown; the message type keeps the enum's zero
        /// value until SetExceptionContent.
        /// </summary>
        public ExceptionContent()
        {
            m_ExceptionType = string.Empty;
            m_ExceptionContent = string.Empty;
            m_ShowIcon = true;
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// 是否显示图标
        /// </summary>
        public bool ShowIcon
        {
            get { return m_ShowIcon; }
            set { m_ShowIcon = value; }
        }

        /// <summary>
        /// 文本格式
        /// </summary>
        private StringFormat ContentFormat
        {
            get
            {
                if (m_ContentFormat == null)
                {
                    m_ContentFormat = new StringFormat();
                    // Text that does not fit its rectangle is cut and ends with an ellipsis,
                    // centred both ways.
                    m_ContentFormat.Trimming = StringTrimming.EllipsisCharacter;
                    m_ContentFormat.Alignment = StringAlignment.Center;
                    m_ContentFormat.LineAlignment = StringAlignment.Center;
                }
                return m_ContentFormat;
            }
        }
        /// <summary>
        /// 图标渲染矩形区
        /// </summary>
        private Rectangle ImageRectangle
        {
            get
            {
                // Worked out once; a later change to CurrentDialog's size is not picked up.
                if (m_ImageRectangle.IsEmpty)
                {
                    m_ImageRectangle = new Rectangle(30, 30, SkinStyleManage.CurrentSkin.CurrentDialog.Width, SkinStyleManage.CurrentSkin.CurrentDialog.Height);
                }
                return m_ImageRectangle;
            }
        }

        /// <summary>
        /// 绘制样式
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The message type's numeric value is passed along with CurrentDialog to choose what
            // is drawn in the icon area.
            if (this.ShowIcon) SkinDrawManage.DrawImageByOriginal(e.Graphics, SkinStyleManage.CurrentSkin.CurrentDialog, ImageRectangle, (int)m_MessageBoxType);
            e.Graphics.DrawString(m_ExceptionType, Font, Brushes.Black, m_TypeRectangle, ContentFormat);
            e.Graphics.DrawString(m_ExceptionContent, Font, Brushes.Black, m_TextRectangle, ContentFormat);
            // Rule sits 5 px above the bottom and is inset 10 px on each side.
            e.Graphics.DrawLine(Pens.Gray, 10, this.Height - 5, this.Width - 10, this.Height - 5);
        }

        /// <summary>
        /// 设置异常提示内容
        /// </summary>
        /// <param name="exType">异常类型</param>
        /// <param name="exContent">异常内容</param>
        /// <param name="messageType">消息类型</param>
        public void SetExceptionContent(string exType, string exContent, MessageBoxTypes messageType)
        {
            this.m_ExceptionType = exType;
            this.m_ExceptionContent = exContent;
            this.m_MessageBoxType = messageType;
            // With the designer size 458×149 this gives 97; with the icon the body is (80, 32,
            // 358, 97), ending at 129 and leaving room above the rule at 144.
            int height = this.Height - 52;
            if (this.ShowIcon) this.m_TextRectangle = new Rectangle(80, 32, this.Width - 100, height);
            else this.m_TextRectangle = new Rectangle(16, 8, this.Width - 32, height);
            if (this.ShowIcon) this.m_TypeRectangle = new Rectangle(80, 6, this.Width - 100, 18);
            else this.m_TypeRectangle = new Rectangle(16, 6, this.Width - 32, 18);
        }
    }
}
