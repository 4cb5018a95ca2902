/*
 * Loads and saves per-grid column layouts from two tables: a shared default table keyed by a
 * standard style name, and a per-user table keyed by style name and the current user's id. User
 * layouts are cached in a dictionary on this instance, so after the first successful read or save
 * of a name, later reads return the cached collection without querying. Both readers sort rows by
 * column index before building a collection. Both also pack column id and update sign into each
 * style's tag as "id_sign", which saving splits back apart. Saving deletes and rewrites the user's
 * rows inside one transaction.
 */
namespace BRIRITOR.CysaRel.Forms
{
    using System;
    using System.Collections.Generic;
    using BRIRITOR.UStyle.GridEx;
    using BRIRITOR.CysaRel.Forms.BillsManage.GridStyle;
    using BRIRITOR.Common.IO;
    using BRIRITOR.CysaRel.Forms.Properties;
    using BRIRITOR.Common;
    using BRIRITOR.Common.DBUtility.RJEntity;

    public class BGridStyleHelper : IDataGridViewHelper
    {
        public BGridStyleHelper()
        {
            m_StyleMapping = new Dictionary<string, ColumnStyleCollection>();
        }

        private string GetStandardStyleName(string gridStyleName)
        {
            // With no mapping callback configured, the grid name is used unchanged as the standard
            // name.
            if (FormConfig.OnReadStandardStyleName == null) return gridStyleName;
            string realName = FormConfig.OnReadStandardStyleName(gridStyleName);
            return realName;
        }

        private static string EscapeSqlText(string value)
        {
            // Doubles single quotes, so a name like O'Neil becomes O''Neil inside the quoted SQL
            // literal; null is passed through unchanged.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 读取默认的列配置信息
        /// </summary>
        public ColumnStyleCollection ReadDefaultColumnStyles(string gridStyleName)
        {
            if (string.IsNullOrEmpty(gridStyleName))
                throw new CysaRelException(ExceptionType.MissingParameter, "gridStyleName");
            string stdStyleName = GetStandardStyleName(gridStyleName);
            string sql = "Select * From Sys_C_Column_Style Where Style_Name='" + EscapeSqlText(stdStyleName) + "' ";
            List<MStdColumnStyle> list = DataAccess.BizEntityHelper.GetList<MStdColumnStyle>(sql, false, false);
            // A null list means no default layout exists, which is raised as a record-not-existed
            // error naming the requested grid rather than the mapped name.
            if (list == null) throw new CysaRelException(string.Format(Resources.H_2025, gridStyleName), ExceptionType.RecordNotExisted);
            // Sorting by ColumnIndex ascending makes AddStyle receive columns in display order,
            // e.g. stored indexes 2, 0, 1 are added as 0, 1, 2.
            ObjectComparer<MStdColumnStyle> comparer = new ObjectComparer<MStdColumnStyle>(typeof(MStdColumnStyle), "ColumnIndex", Direction.ASC);
            list.Sort(comparer);
            ColumnStyleCollection styles = new ColumnStyleCollection(gridStyleName);
            foreach (MStdColumnStyle item in list)
            {
                // The stored column type is matched by name against ColumnTypes ignoring case;
                // Enum.Parse throws if no member matches.
                ColumnTypes ncType = (ColumnTypes)Enum.Parse(typeof(ColumnTypes), item.ColumnType.ToString(), true);
                // Packs id and update sign, e.g. id 12 and sign A give "12_A"; SaveColumnStyles
                // splits this back on '_'.
                string tag = string.Format("{0}_{1}", item.ColumnId, item.UpdateSign);
                styles.AddStyle(item.ColumnName, item.ColumnCaption, item.ColumnWidth, true, item.ColumnVisible, ncType, tag);
            }
            return styles;
        }

        /// <summary>
        /// 读取本地的列配置信息
        /// </summary>
        public ColumnStyleCollection ReadLocalColumnStyles(string gridStyleName)
        {
            if (string.IsNullOrEmpty(gridStyleName))
                throw new CysaRelException(ExceptionType.MissingParameter, "gridStyleName");
            // A cached collection is returned as-is, so later database changes for that name are
            // not seen by this instance.
            if (m_StyleMapping.ContainsKey(gridStyleName))
            {
                return m_StyleMapping[gridStyleName];
            }
            string sql = string.Format("Select * From Sys_L_Column_Style Where Style_Name='{0}' And User_Sign='{1}' ", EscapeSqlText(gridStyleName), UserPersonalize.UserInfo.UserId);
            List<MUserColumnStyle> list = DataAccess.BizEntityHelper.GetList<MUserColumnStyle>(sql, false, false);
            // Unlike the default reader, a missing user layout yields null and nothing is cached,
            // so the next call queries again.
            if (list == null) return null;
            ObjectComparer<MUserColumnStyle> comparer = new ObjectComparer<MUserColumnStyle>(typeof(MUserColumnStyle), "ColumnIndex", Direction.ASC);
            list.Sort(comparer);
            ColumnStyleCollection styles = new ColumnStyleCollection(gridStyleName);
            foreach (MUserColumnStyle item in list)
            {
                ColumnTypes ncType = (ColumnTypes)Enum.Parse(typeof(ColumnTypes), item.ColumnType.ToString(), true);
                string tag = string.Format("{0}_{1}", item.ColumnId, item.UpdateSign);
                styles.AddStyle(item.ColumnName, item.ColumnCaption, item.ColumnWidth, true, item.ColumnVisible, ncType, tag);
            }
            if (!m_StyleMapping.ContainsKey(gridStyleName))
                m_StyleMapping.Add(gridStyleName, styles);
            return styles;
        }

        /// <summary>
        /// 保存列配置信息
        /// </summary>
        public void SaveColumnStyles(ColumnStyleCollection sender)
        {
            if (sender == null) return;
            // Running the delete and every insert in one transaction replaces the user's rows for
            // this style as a whole.
            DataAccess.BizEntityHelper.ExecuteInTransaction(delegate(EntityExecute myHelper)
            {
                string sql = string.Format("Select * From Sys_L_Column_Style Where Style_Name='{0}' And User_Sign='{1}' ", EscapeSqlText(sender.StyleName), UserPersonalize.UserInfo.UserId);
                // Removes all of this user's existing rows for the style before the current items
                // are written back.
                myHelper.Delete<MUserColumnStyle>(sql);
                string stdStyleName = GetStandardStyleName(sender.StyleName);
                foreach (MColumnStyle item in sender.Items)
                {
                    MUserColumnStyle model = new MUserColumnStyle(true);
                    model.RecordId = LocalCodeManage.CreateUUID();
                    model.UserSign = UserPersonalize.UserInfo.UserId;
                    model.StyleName = stdStyleName;
                    model.ColumnName = item.ColumnName;
                    model.ColumnCaption = item.Caption;
                    model.ColumnIndex = item.DisplayIndex;
                    model.ColumnWidth = item.Width;
                    model.ColumnVisible = item.Visible;
                    model.BizMark = sender.StyleName;
                    // A tag of "12_A" sets ColumnId "12" and UpdateSign "A"; an empty or null tag
                    // leaves both unset.
                    string tag = item.Tag == null ? "" : item.Tag.ToString();
                    if (!string.IsNullOrEmpty(tag))
                    {
                        var arr = tag.Split('_');
                        model.ColumnId = arr[0];
                        model.UpdateSign = arr[1];
                    }
                    myHelper.UpdateModel(model);
                }
            });
            // Caches the saved collection so a following ReadLocalColumnStyles for the same name
            // returns it without a query.
            if (!m_StyleMapping.ContainsKey(sender.StyleName))
                m_StyleMapping.Add(sender.StyleName, sender);
            // Called only after the transaction delegate returns, so a throwing save skips both
            // the cache update and this call.
            sender.AcceptChanged();
        }

        private Dictionary<string, ColumnStyleCollection> m_StyleMapping;
    }
}
