/*
 * Holds the saved column layout of one grid style as an ordered list of MColumnStyle entries.
 * AddStyle appends entries whose DisplayIndex is the list position at the time of the call, so a
 * collection built in one pass numbers its columns 0, 1, 2 and so on. GetColumnStyle finds entries
 * by column name, AcceptChanged sets every entry back to Normal, and CopyItem hands out detached
 * copies of part of each entry.
 */
using BRIRITOR.Common.IO;
using BRIRITOR.UStyle.Common;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// 列样式集合
    /// </summary>
    [Serializable]
    public class ColumnStyleCollection
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="styleName">样式名称</param>
        public ColumnStyleCollection(string styleName = "")
        {
            // StyleName defaults to an empty string and Items starts as an empty list.
            this.StyleName = styleName;
            this.Items = new List<MColumnStyle>();
        }

        #region Properties

        /// <summary>
        /// 样式名称
        /// </summary>
        public string StyleName { get; set; }

        /// <summary>
        /// 集合列
        /// </summary>
        public List<MColumnStyle> Items { get; internal set; }

        /// <summary>
        /// Grid columns kept alongside the styles; the constructor leaves this null until it is
        /// assigned.
        /// </summary>
        internal List<System.Windows.Forms.DataGridViewColumn> DefaultItems { get; set; }

        #endregion

        #region Public Method

        /// <summary>
        /// 添加列样式
        /// </summary>
        /// <param name="columnName">列名称</param>
        /// <param name="caption">列标题</param>
        /// <param name="width">列宽度</param>
        /// <param name="readOnly">是否只读</param>
        /// <param name="isVisible">是否可见</param>
        /// <param name="columnType">列类型</param>
        /// <param name="tag">标签</param>
        public void AddStyle(string columnName, string caption, int width,
            bool readOnly = true, bool isVisible = true,
            ColumnTypes columnType = ColumnTypes.TextBox, object tag = null)
        {
            MColumnStyle model = new MColumnStyle();
            // The new entry takes the next position, so with three entries already present it gets
            // DisplayIndex 3; Owner links it back to this collection.
            model.DisplayIndex = this.Items.Count;
            model.Owner = this;
            model.State = ColumnStyleStates.Normal;
            model.ColumnName = columnName;
            model.Caption = caption;
            model.Width = width;
            model.Readonly = readOnly;
            model.ColumnBindType = columnType;
            model.Visible = isVisible;
            model.Tag = tag;
            this.Items.Add(model);
        }

        /// <summary>
        /// 获取列样式
        /// </summary>
        /// <param name="columnName">列名称</param>
        /// <returns></returns>
        public MColumnStyle GetColumnStyle(string columnName)
        {
            // Null or empty names return null without scanning; otherwise the first entry whose
            // ColumnName is equal by case-sensitive string comparison is returned, and a name with
            // no match also yields null.
            if (string.IsNullOrEmpty(columnName))
                return null;

            MColumnStyle model = null;
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (this.Items[i].ColumnName == columnName)
                {
                    model = this.Items[i];
                    break;
                }
            }
            return model;
        }

        /// <summary>
        /// 确认列状态更新
        /// </summary>
        public void AcceptChanged()
        {
            // Does nothing when Items has been set to null; otherwise every entry's State becomes
            // Normal.
            if (this.Items == null) return;
            for (int i = 0; i < this.Items.Count; i++)
            {
                this.Items[i].State = ColumnStyleStates.Normal;
            }
        }

        /// <summary>
        /// 复制列项
        /// </summary>
        /// <returns></returns>
        public List<MColumnStyle> CopyItem()
        {
            // Builds new MColumnStyle objects rather than sharing the originals, copying only
            // position, name, caption, visibility and width; Readonly, column type, Tag and Owner
            // keep whatever a new MColumnStyle holds, and State is forced to Normal.
            List<MColumnStyle> items = new List<MColumnStyle>();
            foreach (MColumnStyle item in this.Items)
            {
                MColumnStyle temp = new MColumnStyle();
                temp.DisplayIndex = item.DisplayIndex;
                temp.ColumnName = item.ColumnName;
                temp.Caption = item.Caption;
                temp.Visible = item.Visible;
                temp.Width = item.Width;
                temp.State = ColumnStyleStates.Normal;
                items.Add(temp);
            }
            return items;
        }

        #endregion
    }
}
