/*
 * Holds the settings a tree view binds with: the source object, the column or property names for
 * node text and value, how node text is built, and flags for sorting, code matching and expanding.
 * BindDataView turns the source into a DataView when it is a DataTable or a DataView. The three
 * GetNodeDisplayText overloads build a node label from a DataRowView, from a code and text pair,
 * or from an entity's properties. Each overload switches on NodeDisplayTypes and reads
 * DisplayMember and ValueMember from this object.
 */
using System;
using System.Data;
using BRIRITOR.Common.Text;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.UStyle.ControlEx
{
    public sealed class UTreeViewSource
    {
        private object m_BindSource;
        private DataView m_BindDataView;
        private string m_DisplayMember;
        private string m_ValueMember;
        private NodeDisplayTypes m_NodeDisplayType;
        private string m_NodeDisplayFormat;
        private bool m_AutoSort;
        private bool m_AutoMatchingCode;
        /// <summary>
        /// {0} takes the code and {1} the text; for example, code "A01" and text "Root" give
        /// "A01[Root]".
        /// </summary>
        private static readonly string DEFAULT_FORMAT = "{0}[{1}]";

        /// <summary>
        /// 构造方法，默认自动排序并自动匹配编码。
        /// </summary>
        public UTreeViewSource()
        {
            // AutoSort and AutoMatchingCode start as true, while AutoExpandAll keeps its default
            // of false.
            m_AutoSort = true;
            m_AutoMatchingCode = true;
        }

        /// <summary>
        /// 绑定的数据源
        /// </summary>
        public object BindSource
        {
            get { return m_BindSource; }
            set { m_BindSource = value; }
        }

        public DataView BindDataView
        {
            get
            {
                // This is recomputed on every read. A DataTable yields its DefaultView, so sorting
                // or filtering on that view is shared with other users of DefaultView; any source
                // that is neither a DataTable nor a DataView gives null.
                DataTable myDataTable = BindSource as DataTable;
                if (myDataTable != null)
                    m_BindDataView = myDataTable.DefaultView;
                else
                    m_BindDataView = BindSource as DataView;
                return m_BindDataView;
            }
        }

        public string DisplayMember
        {
            get { return m_DisplayMember; }
            set { m_DisplayMember = value; }
        }

        public string ValueMember
        {
            get { return m_ValueMember; }
            set { m_ValueMember = value; }
        }

        public NodeDisplayTypes NodeDisplayType
        {
            get { return m_NodeDisplayType; }
            set { m_NodeDisplayType = value; }
        }

        public string NodeDisplayFormat
        {
            get
            {
                // Only the getter enforces the rule and the setter accepts empty values. The
                // overloads below take the format as a parameter, so the check runs only where
                // this property itself is read.
                if (NodeDisplayType == NodeDisplayTypes.Custom && string.IsNullOrEmpty(m_NodeDisplayFormat))
                    throw new UStyleException(BRIRITOR.Common.ExceptionType.PARAMETER, "如果数据源节点显示类型为[Custom]，则[NodeDisplayFormat]不能为空值。");
                return m_NodeDisplayFormat;
            }
            set { m_NodeDisplayFormat = value; }
        }

        public bool AutoSort
        {
            get { return m_AutoSort; }
            set { m_AutoSort = value; }
        }

        public bool AutoMatchingCode
        {
            get { return m_AutoMatchingCode; }
            set { m_AutoMatchingCode = value; }
        }

        /// <summary>
        /// 连接关系确定的情况下，强行展开所有节点
        /// </summary>
        public bool AutoExpandAll { get; set; }

        internal string GetNodeDisplayText(DataRowView bindRowView, NodeDisplayTypes displayType, string displayFormat)
        {
            if (bindRowView == null)
                throw new UStyleException(BRIRITOR.Common.ExceptionType.PARAMETER, "参数 bindRowView 不能为空值。");

            // There is no default case, so a displayType outside the three listed returns an empty
            // string.
            string result = string.Empty;
            switch (displayType)
            {
                case NodeDisplayTypes.Text:
                    result = bindRowView[DisplayMember].ToString();
                    break;
                case NodeDisplayTypes.CodeAndText:
                    result = string.Format(DEFAULT_FORMAT, bindRowView[ValueMember].ToString(), bindRowView[DisplayMember].ToString());
                    break;
                case NodeDisplayTypes.Custom:
                    result = FormatText.Instance.GetFormatText(bindRowView, displayFormat);
                    break;
            }
            return result;
        }

        internal string GetNodeDisplayText(string code, string text, NodeDisplayTypes displayType, string displayFormat)
        {
            // Both code and text must be non-empty even when the display type ignores the code.
            if (string.IsNullOrEmpty(code))
                throw new UStyleException(BRIRITOR.Common.ExceptionType.PARAMETER, "参数connect 不能为空值。");
            if (string.IsNullOrEmpty(text))
                throw new UStyleException(BRIRITOR.Common.ExceptionType.PARAMETER, "参数text 不能为空值。");
            
            string result = string.Empty;
            switch (displayType)
            {
                case NodeDisplayTypes.Text:
                    result = text;
                    break;
                case NodeDisplayTypes.CodeAndText:
                    result = string.Format(DEFAULT_FORMAT, code, text);
                    break;
                case NodeDisplayTypes.Custom:
                    // The code placeholder is replaced before the text placeholder, so a code
                    // value that contains the text placeholder would be replaced again in the
                    // second step.
                    result = displayFormat.Replace(VariableUtil.CODE, code);
                    result = result.Replace(VariableUtil.TEXT, text);
                    break;
                // Unlike the other two overloads, an unlisted display type falls back to the plain
                // text.
                default:
                    result = text;
                    break;
            }
            return result;
        }

        internal string GetNodeDisplayText<T>(T myClass, NodeDisplayTypes displayType, string displayFormat) where T : class
        {
            if (myClass == null)
                throw new UStyleException(BRIRITOR.Common.ExceptionType.PARAMETER, "传入实体的对象不能为空值。");

            string result = string.Empty;
            switch (displayType)
            {
                case NodeDisplayTypes.Text:
                    // The 'as string' cast yields null when the property value is not a string.
                    result = FormatText.Instance.GetAttributeValue(myClass, DisplayMember) as string;
                    break;
                case NodeDisplayTypes.CodeAndText:
                    // The property values are passed as objects, so string.Format renders each
                    // with ToString and renders a null value as an empty string.
                    result = string.Format(DEFAULT_FORMAT, FormatText.Instance.GetAttributeValue(myClass, ValueMember), FormatText.Instance.GetAttributeValue(myClass, DisplayMember));
                    break;
                case NodeDisplayTypes.Custom:
                    result = FormatText.Instance.GetFormatText(myClass, displayFormat);
                    break;
            }
            return result;
        }
    }
}
