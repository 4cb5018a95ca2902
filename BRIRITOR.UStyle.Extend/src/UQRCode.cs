/*
 * Paints a QR code with QRCodePrinter onto the panel's surface at its top-left corner. Each
 * setting is kept in a field and every change invalidates the control; all settings except
 * CodeValue are also copied to the printer. OnPaint passes the current CodeValue to the printer on
 * each repaint. InitControlStyle builds the printer from the field values, so both constructors
 * set those fields first. Five properties, from MustInput through SplitHideMode, return a fixed
 * value, ignore assignment and are hidden from the property grid.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.UStyle.Model;
using BRIRITOR.Common.QRCode;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 用于定义二维码打印控件
    /// </summary>
    [ToolboxBitmap(typeof(UQRCode), "Extend.CustomIcon.UBarCode.png")]
    public class UQRCode : BRIRITOR.UStyle.UPanel
    {
        #region - 变量 -

        /// <summary>
        /// 当前二维码实例
        /// </summary>
        private QRCodePrinter m_QRCodeInstance;

        /// <summary>
        /// 当前二维码的纠错等级
        /// </summary>
        private ErrorCorrectLevels m_ErrorCorrectLevel;

        /// <summary>
        /// 当前二维码的符号规则版本
        /// </summary>
        private int m_SymbolVersion;

        /// <summary>
        /// 定义当前二维码的原胞大小
        /// </summary>
        private int m_ScaleSize;

        /// <summary>
        /// 定义当前二维码的扩展数据源路径
        /// </summary>
        private string m_ExtendDataPath;

        /// <summary>
        /// 定义当前二维码的内容值
        /// </summary>
        private string m_CodeValue;

        /// <summary>
        /// 设计器所需的组件容器
        /// </summary>
        private IContainer components = null;

        #endregion

        #region - 构造函数 -

        /// <summary>
        /// 用于定义二维码打印控件
        /// </summary>
        public UQRCode()
        {
            // These values match the DefaultValue attributes below, so the designer does not
            // serialize them; InitControlStyle reads them through the properties, so they must be
            // set before it runs.
            m_ErrorCorrectLevel = ErrorCorrectLevels.L;
            m_SymbolVersion = 7;
            m_ScaleSize = 4;
            m_CodeValue = "1234567890";
            InitializeComponent();
            InitControlStyle();
        }

        /// <summary>
        /// 用于定义二维码打印控件
        /// </summary>
        /// <param name="container"></param>
        public UQRCode(IContainer container)
        {
            m_ErrorCorrectLevel = ErrorCorrectLevels.L;
            m_SymbolVersion = 7;
            m_ScaleSize = 4;
            m_CodeValue = "1234567890";
            // Registering with the container ties this control's disposal to the container that
            // owns it.
            container.Add(this);
            InitializeComponent();
            InitControlStyle();
        }

        #endregion

        #region - 属性 -

        /// <summary>
        /// 定义当前组件的类型
        /// </summary>
        [Browsable(false)]
        [Description("定义当前组件的类型")]
        [Category("UStyle控件集")]
        public override ControlTypes ControlType
        {
            // Reports ControlTypes.UBarCode for this control.
            get { return ControlTypes.UBarCode; }
        }

        /// <summary>
        /// 定义当前二维码的纠错等级
        /// </summary>
        [Description("定义当前二维码的纠错等级")]
        [Category("UStyle控件集")]
        [DefaultValue(ErrorCorrectLevels.L)]
        [Localizable(true)]
        public ErrorCorrectLevels ErrorCorrectLevel
        {
            get { return m_ErrorCorrectLevel; }
            set
            {
                // Assigning the current value returns early, so the printer is not touched and no
                // repaint is queued; every setter below uses the same guard.
                if (m_ErrorCorrectLevel == value) return;
                m_ErrorCorrectLevel = value;
                // The printer is used directly here, so it must already have been created by
                // InitControlStyle; values applied by the designer arrive only after the
                // constructor has finished.
                m_QRCodeInstance.ErrorCorrectLevel = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 定义当前二维码的符号规则版本
        /// </summary>
        [Description("定义当前二维码的符号规则版本")]
        [Category("UStyle控件集")]
        [DefaultValue(7)]
        [Localizable(true)]
        public int SymbolVersion
        {
            get { return m_SymbolVersion; }
            set
            {
                if (m_SymbolVersion == value) return;
                m_SymbolVersion = value;
                m_QRCodeInstance.SymbolVersion = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 定义当前二维码的原胞大小
        /// </summary>
        [Description("定义当前二维码的原胞大小")]
        [Category("UStyle控件集")]
        [DefaultValue(4)]
        [Localizable(true)]
        public int ScaleSize
        {
            get { return m_ScaleSize; }
            set
            {
                if (m_ScaleSize == value) return;
                m_ScaleSize = value;
                m_QRCodeInstance.ScaleSize = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 定义当前二维码的扩展数据源路径
        /// </summary>
        [Description("定义当前二维码的扩展数据源路径")]
        [Category("UStyle控件集")]
        [Browsable(false)]
        [Localizable(true)]
        public string ExtendDataPath
        {
            get { return m_ExtendDataPath; }
            set
            {
                // Starts null and has no DefaultValue, and it is hidden from the property grid, so
                // it is only set from code; the initial null is what InitControlStyle passes to
                // the printer.
                if (m_ExtendDataPath == value) return;
                m_ExtendDataPath = value;
                m_QRCodeInstance.ExtendDataPath = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 定义当前二维码的内容值
        /// </summary>
        [Description("定义当前二维码的内容值")]
        [Category("UStyle控件集")]
        [DefaultValue("1234567890")]
        [Localizable(true)]
        public string CodeValue
        {
            get { return m_CodeValue; }
            set
            {
                if (m_CodeValue == value) return;
                // Not copied to the printer: OnPaint passes CodeValue on every repaint, so
                // invalidating is enough.
                m_CodeValue = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 定义当前控件是否进行必输操作和验证
        /// </summary>
        [Description("定义当前控件是否进行必输操作和验证")]
        [Category("UStyle控件集")]
        [Localizable(true)]
        [Browsable(false)]
        public bool MustInput
        {
            // Fixed stub: it always returns false and discards any assignment, as do the four
            // properties that follow with their own fixed values.
            get { return false; }
            set { }
        }

        /// <summary>
        /// 定义当前控件的内容值是否为只读
        /// </summary>
        [Description("定义当前控件的内容值是否为只读")]
        [Category("UStyle控件集")]
        [Localizable(true)]
        [Browsable(false)]
        public bool ReadOnly
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// 定义当前控件是否根据回车键光标跳转到下一个控件上
        /// </summary>
        [Description("定义当前控件是否根据回车键光标跳转到下一个控件上")]
        [Category("UStyle控件集")]
        [Localizable(true)]
        [Browsable(false)]
        public bool GoToNextControlByEnter
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// 定义当前控件只读状态下的颜色
        /// </summary>
        [Description("定义当前控件只读状态下的颜色")]
        [Category("UStyle控件集")]
        [Localizable(true)]
        [Browsable(false)]
        public ReadOnlyColors ReadOnlyColor
        {
            get { return ReadOnlyColors.Unchanged; }
            set { }
        }

        /// <summary>
        /// 定义当前控件在嵌套USplitGroupBox时的显示模式
        /// </summary>
        [Description("定义当前控件在嵌套USplitGroupBox时的显示模式")]
        [Category("UStyle控件集")]
        [Localizable(true)]
        [Browsable(false)]
        public bool SplitHideMode
        {
            get { return false; }
            set { }
        }

        #endregion

        #region - 事件 -

        /// <summary>
        /// 抽象的绘制事件函数。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Redraws the whole code from CodeValue on every paint, anchored at the control's
            // top-left corner; base.OnPaint is not called, so the Paint event is not raised from
            // here.
            m_QRCodeInstance.PrintQRCode(e.Graphics, new Point(0, 0), this.CodeValue);
        }

        #endregion

        #region - 私有方法 -

        /// <summary>
        /// 初始化控件的样式
        /// </summary>
        private void InitControlStyle()
        {
            // Any exception from creating or configuring the printer is discarded, so constructing
            // the control does not fail.
            try
            {
                m_QRCodeInstance = new QRCodePrinter();
                m_QRCodeInstance.ErrorCorrectLevel = this.ErrorCorrectLevel;
                m_QRCodeInstance.ExtendDataPath = this.ExtendDataPath;
                m_QRCodeInstance.SymbolVersion = this.SymbolVersion;
                m_QRCodeInstance.ScaleSize = this.ScaleSize;
            }
            catch { }
        }
        #endregion

        #region - 组件设计器生成的代码 -

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false</param>
        protected override void Dispose(bool disposing)
        {
            // components is the empty container created in InitializeComponent; the null check
            // covers disposal before it exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }

        #endregion
    }
}
