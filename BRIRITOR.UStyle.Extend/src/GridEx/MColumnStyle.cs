/*
 * Holds the display settings of one grid column: its name, caption, width, read-only and visible
 * flags, bind type, display position and state. The string constants pair the property names
 * Visible, Caption and Width with separate title keys for use in a column-style table.
 * DisplayIndex has a name constant but no title key. Owner and State have internal setters, so
 * only code in this assembly can reassign them. The class is serializable, but Tag is marked
 * NonSerialized, so it is left out of serialized data.
 */
using System;
using System.Diagnostics;

namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// 列属性
    /// </summary>
    [Serializable]
    public class MColumnStyle
    {
        /// <summary>
        /// 列样式表格的列名（属性名）与列标题
        /// </summary>
        public const string VISIBLE = "Visible";
        /// <summary>
        /// Each *_TITLE value is a key kept separate from the matching property-name constant above
        /// it, so a caption can be looked up without reusing the property name.
        /// </summary>
        public const string VISIBLE_TITLE = "VISIBLE_TITLE";
        public const string CAPTION = "Caption";
        public const string CAPTION_TITLE = "CAPTION_TITLE";
        public const string WIDTH = "Width";
        public const string WIDTH_TITLE = "WIDTH_TITLE";
        public const string DISPLAY_INDEX = "DisplayIndex";

        /// <summary>
        /// 属集合
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ColumnStyleCollection m_Owner;

        /// <summary>
        /// The collection this style belongs to; it is null until code in this assembly assigns it.
        /// </summary>
        public ColumnStyleCollection Owner
        {
            get { return m_Owner; }
            internal set { m_Owner = value; }
        }

        /// <summary>
        /// 列名
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_ColumnName;

        public string ColumnName
        {
            get { return m_ColumnName; }
            set { m_ColumnName = value; }
        }

        /// <summary>
        /// 列标题
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_Caption;

        public string Caption
        {
            get { return m_Caption; }
            set { m_Caption = value; }
        }

        /// <summary>
        /// 列宽
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_Width;

        /// <summary>
        /// Width is stored as given, with no range check, so zero or negative values pass through
        /// unchanged.
        /// </summary>
        public int Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        /// <summary>
        /// 是否只读
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_Readonly;

        public bool Readonly
        {
            get { return m_Readonly; }
            set { m_Readonly = value; }
        }

        /// <summary>
        /// 是否可见
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_Visible;

        public bool Visible
        {
            get { return m_Visible; }
            set { m_Visible = value; }
        }

        /// <summary>
        /// 列类型
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ColumnTypes m_ColumnBindType;

        public ColumnTypes ColumnBindType
        {
            get { return m_ColumnBindType; }
            set { m_ColumnBindType = value; }
        }

        /// <summary>
        /// 列位置
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_DisplayIndex;

        /// <summary>
        /// Nothing here checks that DisplayIndex values are unique across the collection or that
        /// they fall in any range.
        /// </summary>
        public int DisplayIndex
        {
            get { return m_DisplayIndex; }
            set { m_DisplayIndex = value; }
        }

        /// <summary>
        /// 列状态
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ColumnStyleStates m_State;

        public ColumnStyleStates State
        {
            get { return m_State; }
            // Only code in this assembly can change State; outside callers can read it but not set
            // it.
            internal set { m_State = value; }
        }

        /// <summary>
        /// NonSerialized keeps Tag out of serialized data, so after deserialization it holds the
        /// field's default, null.
        /// </summary>
        [NonSerialized]
        private object m_Tag = null;

        /// <summary>
        /// 便于设计生成自定义属性
        /// </summary>
        public object Tag
        {
            get
            {
                return m_Tag;
            }

            set
            {
                m_Tag = value;
            }
        }
    }
}
