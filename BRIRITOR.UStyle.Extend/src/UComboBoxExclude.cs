/*
 * Defines an abstract combo box that keeps the drop-down handling of UComboBoxBase but switches
 * off list binding and record checking. It reports that no data source binding is needed and hides
 * the list-related members with `new` versions. These versions either forward the base getter or
 * return fixed values, and most of their setters discard what is assigned. It returns no selected
 * record and keeps SelectedItem in its own field, apart from any list selection. IsDiaplayDropMenu
 * here always allows the drop-down, and subclasses such as UComboBoxContainer supply the drop-down
 * content and may override that check.
 */
using System;
using System.Windows.Forms;
using System.Runtime;
using System.ComponentModel;
using System.Diagnostics;
using BRIRITOR.Common;
using System.Drawing;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.UStyle
{   
    /// <summary>
    /// 只进行数据校验的下拉组合框
    /// </summary>
    [ToolboxBitmap(typeof(ComboBox))]
    public abstract class UComboBoxExclude : UComboBoxBase
    {
        /// <summary>
        /// Always false. This matches the DataSource, ValueMember and DisplayMember setters below,
        /// which ignore assignments.
        /// </summary>
        protected internal override bool IsNeedBindDataSource
        {
            get
            {
                return false;
            }
        }

        #region 重写基类属性

        #region 下拉菜单数据源相关属性
        /// <summary>
        /// 获取或设置当前组合框文本展示格式化
        /// </summary>
        
        
        [Description("获取当前控件文本显示格式化实例")]
        [Category("UStyle控件集")]
        [Localizable(true)]
        [Browsable(false)]
        public new TextDisplayFormat TextDisplayFormat
        {
            // Always null, and the setter drops the value, so a format assigned through this type
            // is never stored. Because `new` only hides the member, code holding a UComboBoxBase
            // reference still reaches the base property.
            get
            {
                return null;
            }
            set
            {
                
            }
        }


        /// <summary>
        /// 获取或设置当前组合框文本搜索格式化
        /// </summary>
        [Description("获取当前控件文本搜索格式化实例")]
        [Category("UStyle控件集")]
        [Localizable(true)]
        [Browsable(false)]
        public new TextSearchFormat TextSearchFormat
        {
            // Same pattern as TextDisplayFormat: reads give null and assignments are discarded.
            get
            {
                return null;
            }
            set
            {
                
            }
        }
        /// <summary>
        /// 获取控件中包含的项的集合
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前控件所包含项的集合")]
        [Localizable(true)]
        [Browsable(false)]
        public new System.Windows.Forms.ComboBox.ObjectCollection Items
        {
            // The getter passes through the base collection, so items can still be added through
            // its methods. Only assigning a whole collection is ignored.
            get
            {
                return base.Items;
            }
            set
            {
                
            }
        }


        /// <summary>
        /// 获取或设置当前控件的数据源
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前控件的数据源")]
        [Localizable(true)]
        [Browsable(false)]
        public new object DataSource
        {
            // Reads show whatever the base holds, but assigning through this type leaves it
            // unchanged. For example, setting a table here and reading back gives the earlier base
            // value.
            get { return base.DataSource; }
            set { }
        }

        /// <summary>
        /// 获取或设置绑定的在控件上的值对应的列
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义绑定的在控件上的值对应的列名")]
        [Localizable(true)]
        [Browsable(false)]
        public new string ValueMember
        {
            // Reads forward to the base and writes are ignored, as with DataSource.
            get { return base.ValueMember; }
            set { }
        }

        /// <summary>
        /// 获取或设置绑定的在控件上显示的列名
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义绑定的在控件上显示的列名")]
        [Localizable(true)]
        [Browsable(false)]
        public new string DisplayMember
        {
            // Reads forward to the base and writes are ignored, as with DataSource.
            get { return base.DisplayMember; }
            set
            {
                
            }
        }

        /// <summary>
        /// 获取或设置列表中元素的绘制方式
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义列表中的元素的绘制方式")]
        [Localizable(true)]
        [Browsable(false)]
        public new System.Windows.Forms.DrawMode DrawMode
        {
            // The drawing mode stays at the base value, because assignments through this type have
            // no effect.
            get { return base.DrawMode; }
            set { }
        }

        /// <summary>
        /// 获取或设置组合框下拉框的宽度
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义组合框下拉的宽度")]
        [Localizable(true)]
        [Browsable(false)]
        public new int DropDownWidth
        {
            // The width stays at the base value, because assignments through this type have no
            // effect.
            get { return base.DropDownWidth; }
            set { }
        }

        /// <summary>
        /// 获取或设置组合框样式
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义组合框的样式")]
        [Localizable(true)]
        [Browsable(false)]
        public new System.Windows.Forms.ComboBoxStyle DropDownStyle
        {
            // The style can only be read here. Any change has to go through a UComboBoxBase
            // reference.
            get { return base.DropDownStyle; }
            set { }
        }

        /// <summary>
        /// 获取或设置组合框下拉框中的最大项数
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义组合框下拉框中的最大项数")]
        [Localizable(true)]
        [Browsable(false)]
        public new int MaxDropDownItems
        {
            // The item count stays at the base value, because writes through this type are
            // ignored.
            get { return base.MaxDropDownItems; }
            set { }
        }

        /// <summary>
        /// 获取或设置组合框中某项的高度
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义组合框中某项的高度")]
        [Localizable(true)]
        [Browsable(false)]
        public new int ItemHeight
        {
            // The item height stays at the base value, because writes through this type are
            // ignored.
            get { return base.ItemHeight; }
            set { }
        }

        /// <summary>
        /// 获取或设置组合框是否应调整大小以避免只显示项的局部
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义组合框是否应调整大小以避免只显示项的局部")]
        [Localizable(true)]
        [Browsable(false)]
        public new bool IntegralHeight
        {
            // This flag stays at the base value, because writes through this type are ignored.
            get { return base.IntegralHeight; }
            set { }
        }


        /// <summary>
        /// 获取或设置当前组合框选定记录对应的集合
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前组合框选定记录对应的集合")]
        [Localizable(true)]
        [Browsable(false)]
        public override object SelectedRecord
        {
            // Always null, since this type binds no record list.
            get
            {
                return null;
            }
        }


        /// <summary>
        /// 获取或设置当前组合框是否可进行多选
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前组合框是否可进行多选")]
        [Localizable(true)]
        [Browsable(false)]
        public new bool AutoHideButton
        {
            // Unlike the surrounding members, this one forwards both reads and writes, so it
            // remains adjustable.
            get { return base.AutoHideButton; }
            set { base.AutoHideButton = value; }
        }
        #endregion


        /// <summary>
        /// 获取或设置组合框验证输入的文本能否存在于记录中
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义是否验证组合框输入值存在于记录中")]
        [Localizable(true)]
        [Browsable(false)]
        public new bool ValidateRecord
        {
            // Fixed at false, so typed input is never checked against records, whatever is
            // assigned.
            get
            {
                return false;
            }
            set
            { }
        }

        /// <summary>
        /// 获取或设置当前组合框是否可进行多选
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前组合框是否可进行多选")]
        [Localizable(true)]
        [Browsable(false)]
        public new bool MultiSelect
        {
            // Fixed at false, so single selection applies whatever is assigned.
            get{
                return false;
            }
            set { }
        }

        /// <summary>
        /// 获取或设置选中项在组合框中显示的字符分割符
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前组合框为多选模式时,选中行在文本中的显示时的拆分字符")]
        [Browsable(false)]
        public new char MultiSplitChar
        {
            // Fixed at a comma. With MultiSelect false it has no list of selections to join.
            get
            {
                return ',';
            }
            set
            { }
        }

       

      
        /// <summary>
        /// 获取或设置下拉菜单中设置功能包含类型
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义下拉菜单中设置功能包含类型")]
        [Localizable(true)]
        [Browsable(false)]
        public new DropMenuSetTypes DropMenuSetType
        {
            // Fixed at None, and assignments are dropped.
            get
            {
                return DropMenuSetTypes.None;
            }
            set
            {
                
            }
        }


        /// <summary>
        /// 获取或设置当前组合框下拉菜单的高度
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前组合框的下拉高度")]
        [Localizable(true)]
        [Browsable(false)]
        public new int DropMenuHeight
        {
            // Forwards both ways, which lets a subclass such as UComboBoxContainer size the
            // drop-down through this property.
            get
            {
                return base.DropMenuHeight;
            }
            set
            {
                base.DropMenuHeight = value;
            }
        }
        #endregion

  

        /// <summary>
        /// Backing field for SelectedItem.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object cg;

        /// <summary>
        /// 获取或设置组合框中的选中项
        /// </summary>
        
        [Category("UStyle控件集")]
        [Description("定义当前组合框的自定义对象")]
        [Localizable(true)]
        [Browsable(false)]
        public object SelectedItem
        {
            // Returns the stored object rather than the base list's selection. Setting it only
            // updates this field and does not move any list selection.
            get
            {
                return this.cg;
            }
            set
            {
                this.cg = value;
            }
        }

        


        /// <summary>
        /// 受保护的构造函数
        /// </summary>
        protected UComboBoxExclude()
        {
            
        }

        #region 组合框公开事件

        /// <summary>
        /// 获取或设置当前组合框延迟绑定数据源时发生的事件
        /// </summary>
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Category("UStyle控件集")]
        [Description("在延迟绑定数据源时发生")]
        [Localizable(true)]
        [Browsable(false)]
        public new event EventHandler DelayBindDataSource;

        /// <summary>
        /// 获取或设置组合框连接被点击时所触发的事件
        /// </summary>
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Category("UStyle控件集")]
        [Description("单击维护链接后发生")]
        [Localizable(true)]
        [Browsable(false)]
        public new event AfterClickComboBoxSetEventHandler AfterLinkClick;
        #endregion

        #region 公开属性

        /// <summary>
        /// 下拉框是否需要控制显示状态
        /// </summary>
        protected internal override bool IsDiaplayDropMenu
        {
            // Always allows the drop-down. UComboBoxContainer overrides this to ask its handlers
            // instead.
            get
            {
                return true;
            }
        }
        #endregion
    }
}
