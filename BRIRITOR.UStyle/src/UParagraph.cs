/*
 * A rich text box with a transparent extended window style and double buffering that adds
 * first-line indent and line spacing to all of its text. Changing IndentValue or LineSpace
 * reapplies the matching setting at once. The first mouse down reapplies both, and a flag stops
 * later clicks from doing it again. After each paint a black single-line border is drawn over the
 * control, except in design mode, under the system theme, or when BorderStyle is not FixedSingle.
 */
#pragma warning disable 1591

namespace BRIRITOR.UStyle
{
    public class UParagraph : URichTextBox
    {
        /// <summary>
        /// 设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 构造方法
        /// </summary>
        public UParagraph()
        {
            // InitControlStyle sets BorderStyle to FixedSingle, which PaintBorder needs before it
            // draws anything.
            InitializeComponent();
            InitControlStyle();
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="container"></param>
        public UParagraph(System.ComponentModel.IContainer container)
        {
            // Adding the control to the container lets the container dispose it along with its
            // other components.
            container.Add(this);
            InitializeComponent();
            InitControlStyle();
        }

        /// <summary>
        /// Stays false until the first mouse down, so that handler reapplies indent and spacing
        /// only once.
        /// </summary>
        private bool m_IsIniShowModel;
        private int m_IndentValue;


        /// <summary>
        /// 段落首行缩进值
        /// </summary>
        [System.ComponentModel.Description("定义当前控件段落首行缩进值"),
System.ComponentModel.DefaultValue(0),
System.ComponentModel.Localizable(true),
System.ComponentModel.Category("UStyle控件集")]
        public int IndentValue
        {
            get { return m_IndentValue; }
            set
            {
                // Skips selecting all the text when the value is unchanged, so assigning the
                // default 0 does nothing.
                if (m_IndentValue == value) return;
                m_IndentValue = value;
                SetIndent();
            }
        }


        private int m_LineSpace;

        /// <summary>
        /// 行间距
        /// </summary>
        [System.ComponentModel.Category("UStyle控件集"),
System.ComponentModel.Description("定义当前控件行间距"),
System.ComponentModel.DefaultValue(0),
System.ComponentModel.Localizable(true)]
        public int LineSpace
        {
            get { return m_LineSpace; }
            set
            {
                if (m_LineSpace == value) return;
                m_LineSpace = value;
                SetLineSpace();
            }
        }

        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                const int WS_EX_TRANSPARENT = 0x20;
                System.Windows.Forms.CreateParams mParams = base.CreateParams;
                // Adds the WS_EX_TRANSPARENT extended style to the window-creation parameters.
                mParams.ExStyle |= WS_EX_TRANSPARENT;
                return mParams;
            }
        }
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            const int WM_PAINT = 0x0F;
            switch (m.Msg)
            {
                case WM_PAINT:
                    {
                        // The base handler paints the text first, so the border is drawn on top of
                        // it.
                        base.WndProc(ref m);
                        if (DesignMode) return;
                        using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(Handle))
                        {
                            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                            PaintBorder(g);
                        }
                        break;
                    }
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// 绘制边框
        /// </summary>
        private
            void PaintBorder(System.Drawing.Graphics g)
        {
            if(StyleManage.SkinStyleManage .StyleType==StyleManage.StyleTypes.SystemTheme) return;
            
            if (BorderStyle != System.Windows.Forms.BorderStyle.FixedSingle) return;
            using(System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Black, 1))
            {
                g.DrawLine(pen,0, 0, Width,0);
                // Top and left lines sit on the edges, while bottom and right lines sit 5 pixels
                // in; for Width 100 and Height 50 they run along y=0, x=0, y=45 and x=95.
                g.DrawLine(pen, 0, Height - 5, Width - 5, Height - 5);
                g.DrawLine(pen, 0, 0, 0, Height-1);
                g.DrawLine(pen, Width - 5, 0, Width-5, Height - 5);
            }

        }

        /// <summary>
        /// 初始化当前控件的样式
        /// </summary>
        void InitControlStyle()
        {
            // DoubleBuffered is a non-public instance property, so it is set through reflection.
            GetType().GetProperty("DoubleBuffered",
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.NonPublic).SetValue(this, true, null);
            BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        /// <summary>
        /// 设置首行缩进值
        /// </summary>
        private void SetIndent()
        {
            // Indent settings apply only to the selection, so all text is selected first.
            SelectAll();

            SelectionIndent = m_IndentValue;
            SelectionHangingIndent = 0 - m_IndentValue;
            // Moves the caret to the end so the whole text no longer stays selected.
            SelectionStart = this.Rtf.Length;

        }

        /// <summary>
        /// 设置行间距
        /// </summary>
        void SetLineSpace()
        {
            // Measures the height of one character in the current Font and adds m_LineSpace to it.
            int i = (int)CreateGraphics().MeasureString("汉",Font, 0).Height;
            
            // The sum is scaled by 14.4; for LineSpace 4 and a measured height of 16, the value
            // passed is (4 + 16) * 14.4 = 288.
            BRIRITOR.UStyle.Common.WindowsAPI.SetLineSpace(this, (int)((m_LineSpace + i) * 14.4));
        }


        private void UParagraph_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_IsIniShowModel) return;
            SetIndent();
            SetLineSpace();
            m_IsIniShowModel = true;
        }
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UParagraph
            // 
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.UParagraph_MouseDown);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

#pragma warning restore 1591
