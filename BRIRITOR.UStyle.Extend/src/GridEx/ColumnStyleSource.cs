/*
 * Loads and saves per-grid column style collections as serialized files in a "!NConfig" folder
 * under the application base directory, and hands out one shared default collection. Reading and
 * saving with the same style name use the same file path. Setting DefaultStyles pushes the column
 * list into the shared default collection, which ReadDefaultColumnStyles returns.
 */
using BRIRITOR.Common;
using BRIRITOR.Common.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// DataGridView列样式数据源，用于设置和保存用户自定义列样式
    /// </summary>
    class ColumnStyleSource : IDataGridViewHelper
    {
        string m_ConfigFilePath;
        string m_NameFormat;
        ColumnStyleCollection m_DefaultCollection;

        /// <summary>
        /// 构造
        /// </summary>
        public ColumnStyleSource()
        {
            m_ConfigFilePath = AppDomain.CurrentDomain.BaseDirectory + "\\!NConfig";
            // {0} takes the config folder and {1} the style name, so the name "Orders" gives the
            // folder path followed by \UIC_Orders.cfg.
            m_NameFormat = "{0}" + "\\UIC_{1}.cfg";
            m_DefaultCollection = new ColumnStyleCollection("");
        }

        /// <summary>
        /// 列的默认样式（系统中的默认样式）
        /// </summary>
        public List<DataGridViewColumn> DefaultStyles
        {
            get
            {
                return m_DefaultStyles;
            }
            set
            {
                m_DefaultStyles = value;
                // Keeps the shared default collection's items in step with this property.
                m_DefaultCollection.DefaultItems = value;
            }
        }

        List<DataGridViewColumn> m_DefaultStyles;

        /// <summary>
        /// 读取用户本地化样式
        /// </summary>
        /// <param name="gridStyleName"></param>
        /// <returns></returns>
        public ColumnStyleCollection ReadLocalColumnStyles(string gridStyleName)
        {
            // Returns null for an empty name or a missing file, so callers must treat null as no
            // saved styles.
            if (string.IsNullOrEmpty(gridStyleName)) return null;
            string filePath = string.Format(m_NameFormat, m_ConfigFilePath, gridStyleName);
            if (!File.Exists(filePath)) return null;
            byte[] bytes = File.ReadAllBytes(filePath);
            // The as cast also yields null if the file holds some other type.
            ColumnStyleCollection collection = Serializer.DeserializeObject(bytes, 0) as ColumnStyleCollection;
            return collection;
        }

        /// <summary>
        /// 读取缺省的列样式
        /// </summary>
        /// <param name="gridStyleName"></param>
        /// <returns></returns>
        public ColumnStyleCollection ReadDefaultColumnStyles(string gridStyleName)
        {
            // Every call renames and returns the same instance, so references returned earlier see
            // the new name too.
            m_DefaultCollection.StyleName = gridStyleName;
            return m_DefaultCollection;
        }

        /// <summary>
        /// 保存用户样式
        /// </summary>
        /// <param name="sender"></param>
        public void SaveColumnStyles(ColumnStyleCollection sender)
        {
            if (sender == null) return;

            // The folder is created only on save, since reading tolerates its absence.
            if (!Directory.Exists(m_ConfigFilePath))
                Directory.CreateDirectory(m_ConfigFilePath);
            // The file name comes from the collection's StyleName, so this overwrites the file
            // that ReadLocalColumnStyles reads for that name.
            string filePath = string.Format(m_NameFormat, m_ConfigFilePath, sender.StyleName);
            byte[] bytes = Serializer.SerializeObject(sender);
            File.WriteAllBytes(filePath, bytes);
        }
    }

}
