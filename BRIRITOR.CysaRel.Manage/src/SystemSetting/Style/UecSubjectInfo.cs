/*
 * Draws one theme as a clickable tile: its thumbnail, a dark overlay with the theme name while the
 * mouse is over it, and a Selected mark when it is the default. BindSubject must run before the
 * first paint, because OnPaint reads the bound subject. Mouse enter and leave only flip
 * m_IsMouseEnter and invalidate, so all drawing happens in OnPaint. A click on a non-default tile
 * first calls OnSetDefaultStyle, then writes the theme into the user config, reapplies the style
 * and marks the tile as default.
 */
using System;
using System.Windows.Forms;
using BRIRITOR.UStyle;
using System.Drawing;
using BRIRITOR.Common;
using static BRIRITOR.CysaRel.UserPersonalize;
using BRIRITOR.Monitoring;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.Style
{
    /// <summary>
    /// 皮肤展示用户控件。
    /// </summary>
    internal partial class UecSubjectInfo : UUserControl
    {
        #region 逻辑字段

        /// <summary>
        /// 显示的数据
        /// </summary>
        private MSubject m_CurrentSubject;

        /// <summary>
        /// 鼠标是否已进入，如果进入，显示皮肤名称。
        /// </summary>
        private bool m_IsMouseEnter;

        /// <summary>
        /// 皮肤名称文字的大小
        /// </summary>
        private SizeF m_ThemeTitleSize;

        /// <summary>
        /// 皮肤预览图所在区域
        /// </summary>
        private Rectangle m_ThumbnailRect;

        #endregion


        /// <summary>
        /// 构造函数
        /// </summary>
        public UecSubjectInfo()
        {
            InitializeComponent();
        }

        #region 属性

        /// <summary>
        /// 获取或设置一个值，判断该皮肤是否是默认的皮肤。
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// <para>获取或设置设置默认皮肤时应用程序的处理方法。</para>
        /// <para>调用参数说明：</para>
        /// <para>sender=发生事件的控件实例。</para>
        /// <para>mySubject=所选择的皮肤实体</para>
        /// </summary>
        public SetDefaultStyleEventHandle OnSetDefaultStyle { get; set; }

        #endregion

        #region 重写事件方法

        /// <summary>
        /// 重写父类方法，在此实现事件的处理。
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            // OnPaint reads this flag, and Invalidate queues the repaint that shows the overlay.
            m_IsMouseEnter = true;
            //触发自建重绘事件
            this.Invalidate();
        }

        /// <summary>
        /// 重写父类方法，在此实现事件的处理。
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            m_IsMouseEnter = false;
            //触发自建重绘事件
            this.Invalidate();
        }

        /// <summary>
        /// 重绘事件。
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The thumbnail is drawn at x 20, y 0, the same origin as m_ThumbnailRect, so the
            // overlay covers it exactly.
            e.Graphics.DrawImage(m_CurrentSubject.Thumbnail, 20, 0);

            //设置鼠标移到控件上时的显示主题名称
            if (m_IsMouseEnter)
            {
                // An alpha of 100 out of 255 darkens the thumbnail but keeps it visible under the
                // white name.
                Color tempColor = Color.FromArgb(100, Color.Black.R, Color.Black.G, Color.Black.B);
                SolidBrush myBrush = new SolidBrush(tempColor);
                // The name is centred across the whole control width and the thumbnail height:
                // with a width of 200, text 80 by 20 and a thumbnail 120 high, it starts at x 60,
                // y 50.
                e.Graphics.FillRectangle(myBrush, m_ThumbnailRect);
                //绘制皮肤名称
                e.Graphics.DrawString(
                    m_CurrentSubject.SubjectName, this.Font, Brushes.White,
                    (this.Width - m_ThemeTitleSize.Width) / 2, (m_ThumbnailRect.Height - m_ThemeTitleSize.Height) / 2);
            }

            //判断是否是默认的皮肤
            if (IsDefault)
                e.Graphics.DrawImage(
                    Properties.Resources.Selected, (this.Width - 16) / 2, 125);
        }

        /// <summary>
        /// 单击事件。点击可更换皮肤。
        /// </summary>
        private void SubjectInfo_Click(object sender, EventArgs e)
        {

            // The handler runs before the config is changed, so if it throws, the message box
            // shows the error and the theme is not applied.
            try
            {
                //判断是否是默认的皮肤
                if (IsDefault) return;

                //执行自定义皮肤选择事件
                if (OnSetDefaultStyle != null)
                    OnSetDefaultStyle(this, m_CurrentSubject);

                //应用所选皮肤
                AfterSetDefaultSuccess();
            }
            catch (Exception exp)
            {
                UMessageBox.Exception(exp);
            }
        }

        #endregion

        #region 公开方法

        /// <summary>
        /// 绑定数据的方法。
        /// </summary>
        /// <param name="model">皮肤实体</param>
        /// <exception cref="CysaRelException">当参数 model 为 null 时抛出异常。</exception> 
        /// <exception cref="CysaRelException">当参数 model.Thumbnail 为 null 时抛出异常。</exception> 
        public void BindSubject(MSubject model)
        {
            if (model == null) throw new CysaRelException(ExceptionType.ArgumentsIsNull, "model");

            // Both checks come before any field is set, so a rejected model leaves the previous
            // binding intact.
            if (model.Thumbnail == null)
                throw new CysaRelException(string.Format(Properties.Resources.H_374, model.FileName), ExceptionType.FileNotFound);

            m_CurrentSubject = model;

            //初始化主题名称文字大小
            m_ThemeTitleSize = this.CreateGraphics().MeasureString(m_CurrentSubject.SubjectName, this.Font);
            // Binding sets IsDefault to true only when the theme matches UserConfig.SubjectName,
            // and it never clears the flag.
            m_ThumbnailRect = new Rectangle(20, 0, model.Thumbnail.Width, model.Thumbnail.Height);

            //设置主题显示时，首先要设置默认样式为TRUE
            if (UserConfig.SubjectName == model.SubjectId)
                IsDefault = true;
        }

        #endregion

        #region 辅助方法

        /// <summary>
        /// 应用所选皮肤
        /// </summary>
        private void AfterSetDefaultSuccess()
        {
            // Both names are stored before StyleManage.UpdateUserStyle is called.
            UserPersonalize.UserConfig.SubjectName = m_CurrentSubject.SubjectId;
            UserPersonalize.UserConfig.ControlSubjectName = m_CurrentSubject.ControlSubjectName;
            //重置皮肤
            StyleManage.UpdateUserStyle();

            //设置此皮肤为默认。并刷新显示
            this.IsDefault = true;
            // Repaints so the Selected mark appears at x (200 - 16) / 2 = 92, y 125, for the
            // designer width of 200.
            this.Invalidate();
        }

        #endregion
    }
}
