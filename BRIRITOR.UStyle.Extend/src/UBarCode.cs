/*
 * Draws a barcode for CodeValue across the control's whole client area. The control stores its
 * layout settings (side space, whether the value is shown, text location, font and code type) in
 * its own fields. It copies each of them into an IPrintBarCode printer made by a BarCodeFactory,
 * and OnPaint hands the Graphics, the full rectangle and the value to that printer. Every
 * constructor runs InitControlStyle after InitializeComponent so the printer exists before any
 * setter writes through to it. Changing CodeType replaces the printer and copies all stored
 * settings onto the new one. Several input-related properties are fixed stubs that return
 * constants and discard assignments.
 */
using System.Windows.Forms;
using BRIRITOR.Common.BarCode;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle;
using BRIRITOR.Common;

namespace BRIRITOR.UStyle
{
    [ToolboxBitmap(typeof(UBarCode), "Extend.CustomIcon.UBarCode.png")]
    public class UBarCode : UPanel
    {
        #region 构造函数
        /// <summary>
        /// Builds the designer container, then creates the printer and seeds it with the field
        /// defaults shown below.
        /// </summary>
        public UBarCode()
        {
            InitializeComponent();
            this.InitControlStyle();//初始化默认的皮肤
        }

        /// <summary>
        /// Adding the control to the supplied container ties its lifetime to that container, so
        /// disposing the container disposes this control too.
        /// </summary>
        public UBarCode(IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            // Runs after registration so the components container and the printer are set up the
            // same way as in the parameterless constructor.
            InitializeComponent();

            this.InitControlStyle();//初始化默认的皮肤
        }

        #endregion

        #region 私有变量定义

        #region 左右空白的间距变量
        /// <summary>
        /// 条码两边空白的间距
        /// </summary>
        private int m_LeftSideSpace = 10;
        #endregion

        #region 放大倍数
        /// <summary>
        /// 放大倍数
        /// </summary>
        private int m_Magnify = 1;
        #endregion

        #region 是否显示条码值
        /// <summary>
        /// 是否显示条码值
        /// </summary>
        private bool m_DisplayValue = true;
        #endregion

        #region 条码值的字体
        /// <summary>
        /// Font used to draw the value text; it is handed to the printer as ValueFont at start-up,
        /// on every CodeType change and through the CodeValueFont setter.
        /// </summary>
        private Font m_CodeValueFont = new Font("宋体", 10);
        #endregion

        #region 条码值显示的位置
        /// <summary>
        /// 条码值的显示方向
        /// </summary>
        private CodeTextLocations m_CodeTextLocation = CodeTextLocations.Center;
        #endregion

        #region 条码类型
        /// <summary>
        /// 条码类型
        /// </summary>
        private CodeTypes m_CodeType = CodeTypes.Code128B;
        #endregion

        #region 条码值
        /// <summary>
        /// 条码值
        /// </summary>
        private string m_CodeValue = "1234567890";
        #endregion

        #region 条码打印类接口
        /// <summary>
        /// 条码打印类接口
        /// </summary>
        private IPrintBarCode m_BarCodeInstance;
        #endregion

        #region 条码打印工厂类
        /// <summary>
        /// 条码打印工厂类
        /// </summary>
        private BarCodeFactory m_BarCodeFactory;
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region 组件定义
        /// <summary>
        /// 组件类型标识
        /// </summary>
        [Browsable(false)]
        [Description("定义当前组件的类型")]
        [Category("UStyle控件集")]
        public override ControlTypes ControlType
        {
            get
            {
                // Fixed identifier for this control kind; it does not depend on any state.
                return ControlTypes.UBarCode;
            }
        }
        #endregion

        #region 左右空白的间距属性
        /// <summary>
        /// 条码两边空白的间距
        /// </summary>
        [Localizable(true),DefaultValue(10),Description("定义当前条形码左侧的间距"),Category("UStyle控件集")]
        public int LeftSideSpace
        {
            get
            {
                return this.m_LeftSideSpace;
            }

            set
            {
                // The equality guard skips the printer write and the repaint when the same width
                // is assigned again.
                if (this.m_LeftSideSpace != value)
                {
                    this.m_LeftSideSpace = value;
                    // The printer reads this value only when it draws, so Invalidate is needed to
                    // make the new spacing visible.
                    this.m_BarCodeInstance.BothSideSpace = value;
                    this.Invalidate();

                }
            }
        }
        #endregion

        #region 是否显示条码值
        /// <summary>
        /// 是否显示条码值
        /// </summary>
        [Localizable(true), DefaultValue(true), Description("定义是否在条形码下方显示条码值"), Category("UStyle控件集")]
        public bool DisplayValue
        {
            get
            {
                return this.m_DisplayValue;
            }

            set
            {
                if (this.m_DisplayValue != value)
                {
                    this.m_DisplayValue = value;
                    // The flag is mirrored into the printer, which decides at paint time whether
                    // the value text is drawn.
                    this.m_BarCodeInstance.DisplayValue = value;
                    this.Invalidate();
                }
            }
        }
        #endregion

        #region 条码值的布局方式
        /// <summary>
        /// 条码值的显示方向
        /// </summary>
        [Localizable(true), DefaultValue(CodeTextLocations.Center), Description("定义当前条码值的布局方式"), Category("UStyle控件集")]
        public CodeTextLocations CodeTextLocation
        {
            get
            {
                return this.m_CodeTextLocation;
            }

            set
            {
                if (this.m_CodeTextLocation != value)
                {
                    this.m_CodeTextLocation = value;
                    // Mirrored the same way; with no change the guard above avoids an extra
                    // repaint.
                    this.m_BarCodeInstance.CodeTextLocation = value;
                    this.Invalidate();
                }
            }
        }
        #endregion

        #region 条码类型属性

        /// <summary>
        /// 条码类型
        /// </summary>
        [Localizable(true), Description("定义当前条形码采用的编码格式"), Category("UStyle控件集"), DefaultValue(CodeTypes.Code128B)]
        public CodeTypes CodeType
        {
            get
            {
                return this.m_CodeType;
            }

            set
            {
                if (this.m_CodeType != value)
                {
                    this.m_CodeType = value;
                    // The factory returns a fresh printer for the new type, so the settings held
                    // on the old instance are lost with it.
                    this.m_BarCodeInstance = this.m_BarCodeFactory.CreateBarCodePrinter(this.m_CodeType);

                    // Re-applies the four stored settings so switching, for example, from Code128B
                    // to another type keeps the current spacing, text layout, visibility and font.
                    this.m_BarCodeInstance.BothSideSpace = this.LeftSideSpace;
                    this.m_BarCodeInstance.CodeTextLocation = this.CodeTextLocation;
                    this.m_BarCodeInstance.DisplayValue = this.DisplayValue;
                    this.m_BarCodeInstance.ValueFont = this.CodeValueFont;

                    this.Invalidate();
                }
            }
        }
        #endregion

        #region 条码值
        /// <summary>
        /// 条码值
        /// </summary>
        [Localizable(true), Category("UStyle控件集"), DefaultValue("1234567890"), Description("定义当前条形码的内容值")]
        public string CodeValue
        {
            get
            {
                return this.m_CodeValue;
            }
            set
            {
                // The value is never stored in the printer; OnPaint passes it on each paint, so
                // only a repaint is needed here. String inequality handles null on either side.
                if (this.m_CodeValue != value)
                {
                    this.m_CodeValue = value;
                    this.Invalidate();
                }
            }
        }
        #endregion

        #region 条码值字体属性
        /// <summary>
        /// Font is a class that does not overload !=, so the guard below compares references: a new
        /// Font with identical settings still counts as a change and triggers a write and repaint.
        /// </summary>
        [Localizable(true), Description("定义当前条码值的字体"), Category("UStyle控件集")]
        public Font CodeValueFont
        {
            get
            {
                return this.m_CodeValueFont;
            }

            set
            {
                if (this.m_CodeValueFont != value)
                {
                    this.m_CodeValueFont = value;
                    this.m_BarCodeInstance.ValueFont = value;
                    this.Invalidate();
                }
            }
        }
        #endregion

        #region 是否需要必输验证属性
        /// <summary>
        /// 此属性仅影响 winform界面版本 
        /// </summary>
        [Localizable(true), Browsable(false), Description("定义当前控件是否进行必输操作和验证"), Category("UStyle控件集")]
        public bool MustInput
        {
            // Always false; the setter discards the value, and Browsable(false) hides the property
            // from the designer grid.
            get
            {
                return false;
            }
            set
            {
            }
        }
        #endregion

        #region 只读属性

        /// <summary>
        /// 此属性仅影响 winform界面版本 
        /// </summary>
        [Localizable(true), Browsable(false), Description("定义当前控件的内容值是否为只读"), Category("UStyle控件集")]
        public bool ReadOnly
        {
            // Always false; assignments are ignored.
            get
            {
                return false;
            }
            set
            {
            }
        }
        #endregion

        #region 回车后是否自动跳转到下一控件
        /// <summary>
        /// 此属性仅影响 winform界面版本 
        /// </summary>
        [Localizable(true), Browsable(false), Description("定义当前控件是否根据回车键光标跳转到下一个控件上"), Category("UStyle控件集")]
        public bool GoToNextControlByEnter
        {
            get
            {
                // Always false regardless of what is assigned.
                return false;
            }
            set
            {
            }
        }
        #endregion

        #region 只读颜色属性 属性
        /// <summary>
        /// 此属性仅影响 winform界面版本 
        /// </summary>
        [Localizable(true), Browsable(false), Description("定义当前控件只读状态下的颜色"), Category("UStyle控件集")]
        public ReadOnlyColors ReadOnlyColor
        {
            get
            {
                // Returns the enum's zero value and ignores assignments.
                return default(ReadOnlyColors);
            }
            set
            {
            }
        }
        #endregion

        #region 多列显示时控件的显示方式属性
        /// <summary>
        /// 多列显示时控件的显示方式 true表示当前控件显示;false表示当前控件不显示
        /// </summary>
        /// <remarks>
        /// 此属性只针对web界面生效
        /// </remarks>
        [Localizable(true), Browsable(false), Description("定义当前控件在嵌套USplitGroupBox时的显示模式"), Category("UStyle控件集")]
        public bool SplitHideMode
        {
            get
            {
                // Always false; the setter has no effect.
                return false;
            }
            set
            {
            }
        }
        #endregion


        #region OnPaint事件 刷新条码
        /// <summary>
        /// All drawing is delegated to the printer; for a 200 by 80 control it receives the
        /// rectangle (0, 0, 200, 80) and the current CodeValue.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle myRectangle = new Rectangle(0, 0, this.Width, this.Height);
            this.m_BarCodeInstance.PrintBarCode(e.Graphics, myRectangle, this.CodeValue);
        }
        #endregion

        /// <summary>
        /// 初始化控件样式
        /// </summary>
        private void InitControlStyle()
        {
            // Any exception from creating the factory or printer, or from setting its properties,
            // is swallowed, and construction continues with whatever had been assigned before the
            // failure.
            try
            {
                this.m_BarCodeFactory = new BarCodeFactory();
                // At construction CodeType still returns its field default, Code128B, unless the
                // field was changed first.
                this.m_BarCodeInstance = this.m_BarCodeFactory.CreateBarCodePrinter(this.CodeType);

                // These reads go through the property getters, which at this point return the
                // field defaults: 10, Center, true and the default font.
                this.m_BarCodeInstance.BothSideSpace = this.LeftSideSpace;
                this.m_BarCodeInstance.CodeTextLocation = this.CodeTextLocation;
                this.m_BarCodeInstance.DisplayValue = this.DisplayValue;
                this.m_BarCodeInstance.ValueFont = this.CodeValueFont;
            }
            catch { }
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on explicit disposal, not during finalization;
            // base disposal runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
