/*
 * Describes one top-bar label: its size, image, brush, tooltips and displayed count, and it lazily
 * builds the transparent WinForms Label that stands for it. Setting Count stores the value and
 * then passes it to AfterCountChanged, if one is set. Clicking the bound Label calls OnClick with
 * this instance, so one handler can tell which label was clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Manage.MainForm.HelpBar
{
    /// <summary>
    /// 顶部标签
    /// </summary>
    public sealed class MSuperiorLabel
    {
        #region Fields

        private Label m_BindLabel;
        private Int32 m_Count;

        #endregion

        #region Properties

        /// <summary>
        /// 添加显示数量的事件回调
        /// </summary>
        internal Action<Int32> AfterCountChanged { get; set; }

        /// <summary>
        /// 按钮大小
        /// </summary>
        public Size Size { get; set; }

        /// <summary>
        /// The Label is created on first access and reused after that. Size is copied only at that
        /// moment, so Size must be set before BindLabel is first read; later changes do not reach
        /// the control.
        /// </summary>
        internal Label BindLabel
        {
            get
            {
                if (m_BindLabel == null)
                {
                    m_BindLabel = new Label();
                    m_BindLabel.Size = this.Size;
                    m_BindLabel.BackColor = Color.Transparent;
                    m_BindLabel.Text = String.Empty;
                    m_BindLabel.AutoSize = false;
                    m_BindLabel.Click += this.m_BindLabel_Click;
                }
                return m_BindLabel;
            }
        }

        /// <summary>
        /// 标签图标
        /// </summary>
        public Image LabelImage { get; set; }

        public System.Drawing.Brush DrawBrush { get; set; }

        /// <summary>
        /// 空图标的ToolTip
        /// </summary>
        public String EmptyToolTip { get; set; }

        public String NormalToolTip { get; set; }

        /// <summary>
        /// 显示数量
        /// </summary>
        public Int32 Count
        {
            get
            {
                return m_Count;
            }
            set
            {
                // The field is updated before the callback runs, so the callback sees the new
                // value through Count. The callback also fires when the same value is assigned
                // again.
                m_Count = value;

                if (this.AfterCountChanged != null)
                {
                    this.AfterCountChanged(m_Count);
                }
            }
        }

        public StateBarButtonClickEventHandle OnClick { get; set; }

        #endregion

        public MSuperiorLabel()
        {
        }

        private void m_BindLabel_Click(object sender, EventArgs e)
        {
            if (this.OnClick != null)
            {
                this.OnClick(this);
            }
        }
    }

   
}
