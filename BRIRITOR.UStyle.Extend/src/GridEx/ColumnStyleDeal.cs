/*
 * Applies a saved column layout to a grid configuration, reading and writing layouts through an
 * IDataGridViewHelper. The parameterless constructor uses a ColumnStyleSource and marks it as the
 * default helper; the other takes a caller-supplied helper. GetLocalColumnStyles chooses the path:
 * with the default helper it adjusts the existing grid columns in place, creating and saving a
 * layout on first use, while with a custom helper it clears the configuration and rebuilds its
 * columns from the stored layout. Owner must be set before that call, since both paths use it.
 */
using BRIRITOR.Common.IO;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// 列样式处理程序
    /// </summary>
    internal class ColumnStyleDeal
    {
        /// <summary>
        /// True only when the parameterless constructor created the ColumnStyleSource;
        /// GetLocalColumnStyles uses it to pick the in-place or rebuild path.
        /// </summary>
        private bool m_IsDefaultDataHelper;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ColumnStyleDeal()
        {
            this.StyleDataHelper = new ColumnStyleSource();
            this.m_IsDefaultDataHelper = true;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="sender">低层数据处理</param>
        public ColumnStyleDeal(IDataGridViewHelper sender)
        {
            // Rejecting null here means StyleDataHelper, which only the constructors assign, is
            // never null afterwards.
            if (sender == null)
                throw new UStyleException(BRIRITOR.Common.ExceptionType.Function, "低层数据处理器为NULL");
            this.m_IsDefaultDataHelper = false;
            this.StyleDataHelper = sender;
        }

        #region Property

        /// <summary>
        /// 列表头样式
        /// </summary>
        public DataGridViewStyleConfig Owner { get; set; }

        internal IDataGridViewHelper StyleDataHelper { get; private set; }

        #endregion

        #region Private Method

        /// <summary>
        /// 获取列类型
        /// </summary>
        /// <param name="myColumn"></param>
        /// <returns></returns>
        private ColumnTypes GetColumnType(System.Windows.Forms.DataGridViewColumn myColumn)
        {
            // Tests run in the order written and the first matching column class wins; any other
            // class, including a plain DataGridViewColumn, is recorded as TextBox.
            ColumnTypes type = ColumnTypes.TextBox;

            if (myColumn is DataGridViewTextBoxColumn)
                type = ColumnTypes.TextBox;
            else if (myColumn is UDataGridViewCheckBoxColumn)
                type = ColumnTypes.CheckBox;
            else if (myColumn is UDataGridViewDateTimePickerColumn)
                type = ColumnTypes.DateTime;
            else if (myColumn is DataGridViewImageColumn)
                type = ColumnTypes.Image;
            else if (myColumn is UDataGridViewComboBoxColumn)
                type = ColumnTypes.ComboBox;
            else if (myColumn is DataGridViewButtonColumn)
                type = ColumnTypes.Button;
            else
                type = ColumnTypes.TextBox;
            return type;
        }

        /// <summary>
        /// 重排列样式
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        private List<MColumnStyle> GetSortColumnStyles(List<MColumnStyle> sender)
        {
            // Sorts the passed list itself by DisplayIndex ascending and returns that same list.
            ObjectComparer<MColumnStyle> comparer
                    = new ObjectComparer<MColumnStyle>(typeof(MColumnStyle), "DisplayIndex", Direction.ASC);
            sender.Sort(comparer);
            return sender;
        }

        /// <summary>
        /// 读取缺省列样式
        /// </summary>
        /// <param name="myGridStyleName">表格样式名称</param>
        /// <param name="columnStyles">列样式列表</param>
        /// <returns></returns>
        private ColumnStyleCollection ReadDefaultLocalStyles(string myGridStyleName, List<System.Windows.Forms.DataGridViewColumn> columnStyles)
        {
            // A stored layout wins; only when none exists is one built from the current grid
            // columns and saved at once, so the next call finds it. Because AddStyle numbers
            // entries by position, columns A, B, C become DisplayIndex 0, 1, 2 whatever their
            // current display order.
            ColumnStyleCollection styles = StyleDataHelper.ReadLocalColumnStyles(myGridStyleName);
            if (styles != null)
                return styles;
            else
            {
                styles = new ColumnStyleCollection(myGridStyleName);
                styles.StyleName = myGridStyleName;
                for (int i = 0; i < columnStyles.Count; i++)
                {
                    ColumnTypes type = GetColumnType(columnStyles[i]);
                    styles.AddStyle(columnStyles[i].Name, columnStyles[i].HeaderText,
                        columnStyles[i].Width, columnStyles[i].ReadOnly, columnStyles[i].Visible, type);
                }
                StyleDataHelper.SaveColumnStyles(styles);
                return styles;
            }
        }

        /// <summary>
        /// 根据缺省样式进行格式化
        /// </summary>
        /// <param name="gridStyleName"></param>
        /// <param name="columnStyles"></param>
        private ColumnStyleCollection FormatGridStyleByDefault(string gridStyleName,
            List<System.Windows.Forms.DataGridViewColumn> columnStyles)
        {
            ColumnStyleCollection styles = ReadDefaultLocalStyles(gridStyleName, columnStyles);
            List<MColumnStyle> sortStyleObjects = GetSortColumnStyles(styles.Items);
            styles.Items = sortStyleObjects;

            List<System.Windows.Forms.DataGridViewColumn> defaultItems =
                new List<System.Windows.Forms.DataGridViewColumn>();
            for (int i = 0; i < columnStyles.Count; i++)
            {
                // The clone gets the column's current DisplayIndex before width, position and
                // visibility are overwritten below, so the snapshot keeps the values from before
                // the layout was applied.
                DataGridViewColumn item = columnStyles[i].Clone() as DataGridViewColumn;
                item.DisplayIndex = columnStyles[i].DisplayIndex;
                defaultItems.Add(item);

                MColumnStyle style = styles.GetColumnStyle(columnStyles[i].Name);
                // Columns with no stored entry keep their current width, position and visibility.
                if (style == null)
                    continue;
                columnStyles[i].Width = style.Width;
                columnStyles[i].DisplayIndex = style.DisplayIndex;
                columnStyles[i].Visible = style.Visible;
            }

            // On this path the helper is the ColumnStyleSource from the parameterless constructor,
            // which receives the snapshot.
            ColumnStyleSource source = StyleDataHelper as ColumnStyleSource;
            if (source != null)
                source.DefaultStyles = defaultItems;

            return styles;
        }

        /// <summary>
        /// 根据自定义样式进行格式化
        /// </summary>
        /// <param name="gridStyleName"></param>
        private ColumnStyleCollection FormatGridStyleByCustom(string gridStyleName)
        {
            // Falls back from the local layout to the helper's default layout; with neither,
            // returns null and leaves Owner's columns untouched.
            ColumnStyleCollection styles = StyleDataHelper.ReadLocalColumnStyles(gridStyleName);
            if (styles == null)
                styles = StyleDataHelper.ReadDefaultColumnStyles(gridStyleName);
            if (styles == null)
                return null;

            // Owner's columns are cleared first, then rebuilt in DisplayIndex order from the
            // stored entries. The entry named SELECT_COLUMN_NAME goes through AddSelectedColumn
            // with caption and width; all others pass name, caption, width, read-only flag and
            // column type, with a null tag.
            Owner.ClearItems();
            List<MColumnStyle> sortStyleObjects = GetSortColumnStyles(styles.Items);
            foreach (MColumnStyle item in sortStyleObjects)
            {
                if (item.ColumnName == UStyle.Common.ControlConst.SELECT_COLUMN_NAME)
                    Owner.AddSelectedColumn(item.Caption, item.Width, true);
                else
                    Owner.Add(item.ColumnName, item.Caption, item.Width, item.Readonly, item.ColumnBindType, null);
            }
            return styles;
        }

        #endregion

        #region Public Method

        /// <summary>
        /// 获取本地列样式（带格式化）
        /// </summary>
        /// <param name="gridStyleName">表格样式名称</param>
        /// <param name="isShowMenu">是否显示设置菜单</param>
        /// <returns></returns>
        public ColumnStyleCollection GetLocalColumnStyles(string gridStyleName, bool isShowMenu)
        {
            ColumnStyleCollection styles = null;
            // Custom helpers rebuild whatever isShowMenu says; the default helper with the menu
            // hidden reads and changes nothing and returns null.
            if (m_IsDefaultDataHelper && isShowMenu)
            {
                styles = FormatGridStyleByDefault(gridStyleName, this.Owner.Items);
            }
            else if (!m_IsDefaultDataHelper)
            {
                styles = FormatGridStyleByCustom(gridStyleName);
            }
            return styles;
        }

        #endregion
    }
}
