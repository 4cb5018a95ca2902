/*
 * Maps one form control to a field name of the navigator's data source. Depending on the
 * constructor, it also carries a default value, checked and unchecked values, or a data member
 * kind. Values that the chosen constructor does not set keep their defaults: null for the objects
 * and the default for DataMember. BindControlType is resolved lazily from the control's IUStyle
 * interface. AutoScrollManage reads BindControlType and BindControl to pick its first and last
 * focus targets.
 */
using BRIRITOR.UStyle.Properties;
using System.Windows.Forms;

namespace BRIRITOR.UStyle.NavigatorEx
{
    /// <summary>
    /// 数据导航控件映射
    /// </summary>
    public sealed class UNavigatorItem
    {
        #region Public Method
        /// <summary>
        /// 数据导航控件映射
        /// </summary>
        /// <param name="bindControl">绑定的控件</param>
        /// <param name="fieldName">绑定的字段名称</param>
        public UNavigatorItem(Control bindControl, string fieldName) : this(bindControl, fieldName, null) { }

        /// <summary>
        /// 数据导航控件映射
        /// </summary>
        /// <param name="bindControl">绑定的控件</param>
        /// <param name="fieldName">绑定的字段名称</param>
        public UNavigatorItem(Control bindControl, string fieldName, object defaultValue)
        {
            // None means the type has not been read yet; the BindControlType getter fills it in on
            // first use.
            m_BindControlType = ControlTypes.None;
            m_BindControl = bindControl;
            m_FieldName = fieldName;
            m_DefaultValue = defaultValue;
        }

        /// <summary>
        /// 数据导航控件映射
        /// </summary>
        /// <param name="bindControl">绑定的控件</param>
        /// <param name="fieldName">绑定的字段名称</param>
        public UNavigatorItem(Control bindControl, string fieldName, object trueValue, object falseValue)
        {
            // This overload sets TrueValue and FalseValue but leaves DefaultValue null and
            // DataMember at its default.
            m_BindControlType = ControlTypes.None;
            m_BindControl = bindControl;
            m_FieldName = fieldName;
            m_TrueValue = trueValue;
            m_FalseValue = falseValue;
        }

        /// <summary>
        /// 数据导航控件映射
        /// </summary>
        /// <param name="bindControl">绑定的控件</param>
        /// <param name="fieldName">绑定的字段名称</param>
        /// <param name="dataMember">数据类型</param>
        public UNavigatorItem(Control bindControl, string fieldName, Model.DataMembers dataMember)
        {
            // This overload sets only DataMember, leaving DefaultValue, TrueValue and FalseValue
            // null.
            m_BindControlType = ControlTypes.None;
            m_BindControl = bindControl;
            m_FieldName = fieldName;
            m_DataMember = dataMember;
        }
        #endregion

        #region Private Fields
        private Control m_BindControl;
        private ControlTypes m_BindControlType;
        private string m_FieldName;
        private object m_DefaultValue;
        private object m_TrueValue, m_FalseValue;
        private Model.DataMembers m_DataMember;
        #endregion

        #region Public Properties
        /// <summary>
        /// 绑定的控件
        /// </summary>
        public Control BindControl
        {
            get
            {
                return m_BindControl;
            }
        }

        /// <summary>
        /// 绑定控件获取焦点的顺序
        /// </summary>
        public int TabIndex
        {
            get
            {
                // Read from the control each time, so later TabIndex changes on the control are
                // reflected here.
                return m_BindControl.TabIndex;
            }
        }

        /// <summary>
        /// 控件类型
        /// </summary>
        public ControlTypes BindControlType
        {
            get
            {
                // If the control does not implement IUStyle, the type stays None and the check
                // repeats on every read. Once a type other than None is found, it is cached.
                if (m_BindControlType == ControlTypes.None)
                {
                    IUStyle ctrl = BindControl as IUStyle;
                    if (ctrl != null)
                        m_BindControlType = ctrl.ControlType;
                }
                return m_BindControlType;
            }
        }

        /// <summary>
        /// 绑定字段名称
        /// </summary>
        public string FieldName
        {
            get
            {
                return m_FieldName;
            }
        }

        /// <summary>
        /// 字段的默认值
        /// </summary>
        public object DefaultValue
        {
            get
            {
                return m_DefaultValue;
            }
        }

        /// <summary>
        /// CheckBox打开时绑定的数据
        /// </summary>
        public object TrueValue
        {
            get
            {
                return m_TrueValue;
            }
        }

        /// <summary>
        /// CheckBox关闭时绑定的数据
        /// </summary>
        public object FalseValue
        {
            get
            {
                return m_FalseValue;
            }
        }

        /// <summary>
        /// 数据类型
        /// </summary>
        public Model.DataMembers DataMember
        {
            get
            {
                return m_DataMember;
            }
        }

        /// <summary>
        /// 设置为非自动校验
        /// </summary>
        public bool ManualValidate { get; set; }
        #endregion
    }
}
