using System.Windows.Forms;
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 当前控件为UI支持库中的一个UStyle绘制的容器控件。
    /// 当前属性要关作用是作为一个主容器控件。
    /// </summary> 
    public class UUserControl : UserControl
    {
        /// <summary>
        /// Builds the components container first, then applies the painting styles.
        /// </summary>
        public UUserControl()
        {
            InitializeComponent();

            //初始化属性
            InitControlStyle();
        }

        #region 初始化样式

        /// <summary>
        /// 初设置配对相关的样式实体
        /// </summary>
        private void InitControlStyle()
        {
            //解决闪烁问题
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // Painting is done only in WM_PAINT, which skips the separate background erase and
            // reduces flicker.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // UserPaint makes the control paint itself rather than the operating system, which
            // double buffering requires.
            this.SetStyle(ControlStyles.UserPaint, true);
            // Allows a BackColor with an alpha below 255, so that the parent shows through.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
        #endregion
        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 自动生成
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
        #endregion
    }
}
