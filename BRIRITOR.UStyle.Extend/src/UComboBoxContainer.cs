/*
 * Turns the data-checking combo box into one whose drop-down shows a control supplied by the
 * caller instead of a bound list. ExtendContainer holds that control. CreateBindControl returns it
 * and copies its height into DropMenuHeight, so ExtendContainer must be set before
 * CreateBindControl runs. Whether the drop-down may show is decided through IsDiaplayDropMenu,
 * which asks any handlers of ValidateDiaplayDropMenu.
 */
using System.Windows.Forms;
using System.Runtime;
using System.ComponentModel;
using System.Diagnostics;
using BRIRITOR.Common;
using System.Drawing;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 带下拉菜单验证容器的组合框
    /// </summary>
    [ToolboxBitmap(typeof(ComboBox))]
    public class UComboBoxContainer : UComboBoxExclude
    {
        /// <summary>
        /// Holds the designer container. InitializeComponent creates it and Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public UComboBoxContainer()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Adding the control to the given container ties its disposal to that container. A null
        /// container throws before InitializeComponent runs.
        /// </summary>
        public UComboBoxContainer(IContainer container)
        {
            container.Add(this);
            this.InitializeComponent();
        }

        #region 公开属性

        /// <summary>
        /// 获取或设置当前组合框的类型
        /// </summary>
        [Description("定义当前组件的类型")]
        [Category("UStyle控件集")]
        [Browsable(false)]
        public override ControlTypes ControlType
        {
            get
            {
                return ControlTypes.UComboBoxContainer;
            }
        }

        /// <summary>
        /// Backing field for ExtendContainer. It stores the reference exactly as assigned, and null
        /// is accepted here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Control ce;

        /// <summary>
        /// 获取或设置当前组合框扩展容器的控件
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义下拉菜单的扩展容器")]
        [Localizable(true)]
        [Browsable(false)]
        public Control ExtendContainer
        {
            get
            {
                return this.ce;
            }
            set
            {
                this.ce = value;
            }
        }
        #endregion

        #region 组合框事件


        /// <summary>
        /// 校验是否显示下拉菜单时发生
        /// </summary>
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Category("UStyle控件集")]
        [Description("校验是否显示下拉菜单时发生")]
        [Localizable(true)]
        public event BeforeAddRecordEventHandler ValidateDiaplayDropMenu;
        #endregion

        #region 公开方法 

        /// <summary>
        /// 是否显示绑定下拉菜单
        /// </summary>
        protected internal override bool IsDiaplayDropMenu
        {
            // Without handlers the drop-down is allowed. With several handlers the multicast call
            // returns only the last handler's result, so a first handler returning false and a
            // second returning true gives true.
            get
            {
                bool display = true;
                if (ValidateDiaplayDropMenu != null)
                {
                    display = ValidateDiaplayDropMenu();
                }
                return display;
            }
        }
        #endregion

        #region 重写基类方法


        /// <summary>
        /// 创建绑定控件的事件
        /// </summary>
        /// <returns></returns>
        protected override Control CreateBindControl()
        {
            // A missing container fails here with a parameter-type UStyleException rather than
            // returning null.
            if (this.ExtendContainer == null)
            {
                throw new UStyleException(ExceptionType.Parameter, "当前控件下拉菜单的容器为null.");
            }
            // The height is copied before the control is returned. For example, a panel 180 pixels
            // tall makes DropMenuHeight 180.
            this.DropMenuHeight = this.ExtendContainer.Height;
            return this.ExtendContainer;
        }
        #endregion

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on explicit disposal. The base cleanup
            // always runs after it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
