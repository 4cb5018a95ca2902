/*
 * Holds the configuration for a folding grid: a style config and a data table each for the master
 * rows and the detail rows. Setting MasterBindSource also pushes the table into
 * MasterBindGridStyle.BindSource, so MasterBindGridStyle has to be assigned first.
 * GetSubDetailBindSource picks the detail rows for one master key by matching RelateColumnName.
 */
using System;
using System.Data;

using BRIRITOR.UStyle.GridEx;

namespace BRIRITOR.UStyle.FoldingGridEx
{
    /// <summary>
    /// 折叠式Grid绑定的数据集样式配置器
    /// </summary>
    public class FoldingDataStyleConfig
    {
        private DataGridViewStyleConfig m_MasterBindGridStyle;
        /// <summary>
        /// 主表显示UDataGridView的绑定源
        /// </summary>
        public DataGridViewStyleConfig MasterBindGridStyle
        {
            get { return m_MasterBindGridStyle; }
            set { m_MasterBindGridStyle = value; }
        }

        private DataGridViewStyleConfig m_DetailBindGridStyle;
        /// <summary>
        /// 细表显示UDataGridView的绑定源
        /// </summary>
        public DataGridViewStyleConfig DetailBindGridStyle
        {
            get { return m_DetailBindGridStyle; }
            set { m_DetailBindGridStyle = value; }
        }

        /// <summary>
        /// Starts with a default name that callers can replace.
        /// </summary>
        private string m_ClassColumnName = "ClassColumnName";
        /// <summary>
        /// 主表分类名称
        /// </summary>
        public string ClassColumnName
        {
            get { return m_ClassColumnName; }
            set { m_ClassColumnName = value; }
        }

        private string m_RelateColumnName;
        /// <summary>
        /// 与主表对应的关联列名称
        /// </summary>
        public string RelateColumnName
        {
            get { return m_RelateColumnName; }
            set { m_RelateColumnName = value; }
        }

        private DataTable m_MasterBindSource;
        /// <summary>
        /// 获取或设置控件的主表数据集
        /// </summary>
        public DataTable MasterBindSource
        {
            get { return m_MasterBindSource; }
            set
            {
                m_MasterBindSource = value;
                // MasterBindGridStyle must already be set, or this line dereferences null.
                MasterBindGridStyle.BindSource = m_MasterBindSource;
            }
        }

        private DataTable m_DetailBindSource;
        /// <summary>
        /// 获取或设置控件的细表数据集
        /// </summary>
        public DataTable DetailBindSource
        {
            get { return m_DetailBindSource; }
            set { m_DetailBindSource = value; }
        }

        /// <summary>
        /// 获取子表数据集
        /// </summary>
        public DataTable GetSubDetailBindSource(string keyValue)
        {
            DataTable childDT = null;
            // With no detail table the method returns null.
            if (m_DetailBindSource != null)
            {
                DataTable dt = m_DetailBindSource;
                // Single quotes are doubled so the key fits inside the quoted filter literal. For
                // example, O'Neil becomes O''Neil.
                string safeKey = keyValue == null ? null : keyValue.Replace("'", "''");
                // Example: RelateColumnName "OrderId" and key "7" give the filter OrderId='7'.
                DataRow[] rows = dt.Select(string.Format("{0}='{1}'", m_RelateColumnName, safeKey));
                // No matching rows gives null instead of an empty table.
                if (rows == null || rows.Length < 1) return null;
                // CopyToDataTable builds a new table with the detail schema. Changes to it do not
                // reach the detail source.
                childDT = dt.Select(string.Format("{0}='{1}'", m_RelateColumnName, safeKey)).CopyToDataTable();
            }
            return childDT;
        }
    }
}
