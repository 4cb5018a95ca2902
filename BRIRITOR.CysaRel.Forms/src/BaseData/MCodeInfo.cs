/*
 * Holds the data behind a virtual-mode list view for one code type: the visible columns from a
 * grid style config, with user-defined codes first and then system rows from the bound DataTable.
 * ItemsCource is the full item list, and ItemsCourceCache is what the view shows, either that same
 * list or a filtered copy. BaseCodeSource and UserCodeSource must be set before EndInit, which
 * builds the columns and then the items. Invalidate and DataFilter push the shown count into the
 * owner's VirtualListSize, and adding or deleting a user code keeps the code list and both item
 * lists in step.
 */
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.GridEx;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Forms.BaseData
{
    /// <summary>
    /// 当前基础数据集合
    /// </summary>
    internal class MCodeInfo
    {
        /// <summary>
        /// The last filter text. When it is not empty, ItemsCourceCache is a separate filtered list
        /// rather than ItemsCource itself.
        /// </summary>
        string m_FilterText = null;

        //=================基础数据属性======================
        /// <summary>
        /// 拥有者
        /// </summary>
        public UListView Owner { get; private set; }

        /// <summary>
        /// 当前结点编码类型
        /// </summary>
        public string CodeType { get; set; }

        /// <summary>
        /// 系统数据集
        /// </summary>
        public DataGridViewStyleConfig BaseCodeSource { get; set; }

        /// <summary>
        /// 用户自定义数据集
        /// </summary>
        public List<MUserCode> UserCodeSource { get; set; }

        /// <summary>
        /// Set only by the second constructor.
        /// </summary>
        public MCodeTreeParam CodeParam { get; private set; }

        /// <summary>
        /// The full item list, with user items ahead of system items.
        /// </summary>
        public List<ListViewItem> ItemsCource { get; private set; }

        /// <summary>
        /// The list the view shows; Invalidate and DataFilter set VirtualListSize from its count.
        /// </summary>
        public List<ListViewItem> ItemsCourceCache { get; set; }

        /// <summary>
        /// Headers for the visible config columns, in config order; each Name holds the
        /// DataPropertyName used to read DataTable columns.
        /// </summary>
        public ColumnHeader[] ListColumns { get; private set; }

        /// <summary>
        /// 是否在初始化动作，此时UserCodeSource为空
        /// </summary>
        public bool IsInitialization { get; private set; }

        //=================基础数据属性======================

        #region 构造函数 .ctr Function()
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="sender"></param>
        public MCodeInfo(UListView sender)
        {
            this.Owner = sender;
            this.ListColumns = new ColumnHeader[0];
            this.ItemsCource = new List<ListViewItem>();
            this.ItemsCourceCache = new List<ListViewItem>();

            this.IsInitialization = true;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="myParam"></param>
        public MCodeInfo(UListView sender, MCodeTreeParam myParam)
        {
            // This constructor leaves the item lists and ListColumns unset, so EndInit has to run
            // before any item method is called.
            this.Owner = sender;
            this.CodeParam = myParam;
            this.CodeType = myParam.CodeType;
        }
        #endregion

        #region 公共方法

        public void EndInit()
        {
            //第一步：创建数据列
            List<ColumnHeader> columnsTemp = this.CreateGridColumn();
            this.ListColumns = columnsTemp.ToArray();

            //第二步：创建用户数据集合
            this.ItemsCourceCache = this.CreateUserCodeGroup();  //用户定义数据集
            // CreateBaseCodeGroup reads ListColumns by name, so the columns must be built first.
            List<ListViewItem> constCodeList = this.CreateBaseCodeGroup(); //系统基础数据集合

            //第三步：用户定义数据和系统数据合并
            this.ItemsCourceCache.AddRange(constCodeList); //用户定义数据和系统数据合并

            //第四步：源数据集和缓存数据集的关系
            this.ItemsCource = this.ItemsCourceCache;
            this.IsInitialization = true;
        }

        /// <summary>
        /// Drops any filtered view by pointing the cache back at the full list. The owner is not
        /// refreshed here; Invalidate does that.
        /// </summary>
        public void Reset(bool isInit=true)
        {
            this.ItemsCourceCache = this.ItemsCource;
            m_FilterText = null;
            this.IsInitialization = isInit;
        }

        /// <summary>
        /// 增加用户定义数据
        /// </summary>
        /// <param name="model"></param>
        public void AddUserCode(MUserCode model)
        {
            // Building the item needs BaseCodeSource and the owner's groups to be in place.
            ListViewItem myItem = this.CreateUserCodeItem(model);
            if (this.UserCodeSource == null)
                this.UserCodeSource = new List<MUserCode>();
            this.UserCodeSource.Add(model);

            // The item goes in right after the existing user items and before the system items.
            // For example, with 3 user codes, adding one gives Count 4 and index 3.
            int index = this.UserCodeSource.Count == 0 ? 0 : this.UserCodeSource.Count - 1;
            this.ItemsCource.Insert(index, myItem);
            // With no filter both properties are one list, so the Insert above already covers the
            // view. With a filter active, the new item is appended to the filtered list so that it
            // shows.
            if (!string.IsNullOrEmpty(m_FilterText))
                this.ItemsCourceCache.Add(myItem);
            Invalidate();
        }

        /// <summary>
        /// 删除用户基础数据
        /// </summary>
        public void DeleteUserCode(ListViewItem model)
        {
            // System items carry a DataRow in Tag, so only user items touch UserCodeSource.
            MUserCode myModel = model.Tag as MUserCode;
            if (myModel != null)
            {
                if (UserCodeSource == null)
                    UserCodeSource = new List<MUserCode>();
                if (UserCodeSource.Contains(myModel))
                    UserCodeSource.Remove(myModel);
            }
            this.ItemsCource.Remove(model);
            // When both properties are the same list, this second Remove finds nothing and leaves
            // the list as it is.
            this.ItemsCourceCache.Remove(model);
            Invalidate();
        }


        #endregion

        #region 动态维护控制区

        public void Invalidate()
        {
            Owner.VirtualListSize = ItemsCourceCache.Count;
            Owner.Invalidate();
        }

        /// <summary>
        /// 数据过滤
        /// </summary>
        /// <param name="msg"></param>
        public void DataFilter(string msg)
        {
            m_FilterText = msg;

            // Null or empty text restores the full list by reference.
            if (string.IsNullOrEmpty(msg))
                ItemsCourceCache = ItemsCource;
            else
            {
                ItemsCourceCache = new List<ListViewItem>();
                // Matches keep their original order, so user items still come first.
                foreach (var item in ItemsCource)
                {
                    bool isHaveExits = this.JudgeItemValueExist(item, msg);
                    if (isHaveExits)
                        ItemsCourceCache.Add(item);
                }
            }

            Owner.VirtualListSize = ItemsCourceCache.Count;
            Owner.Invalidate();
        }
        /// <summary>
        /// 判断记录行中是否包含值
        /// </summary>
        /// <param name="myItem">数据行</param>
        /// <param name="msg">过滤字符串</param>
        /// <returns></returns>
        private bool JudgeItemValueExist(ListViewItem myItem, string msg)
        {
            // Uses a case-sensitive ordinal substring test on the item text and then on each
            // sub-item.
            bool result = myItem.Text.Contains(msg);
            if (result) return true;

            foreach (var subItem in myItem.SubItems)
            {
                result = ((ListViewItem.ListViewSubItem)subItem).Text.Contains(msg);
                if (result)
                    break;
            }
            return result;
        }

        #endregion

        #region 私有函数

        /// <summary>
        /// 创建GridView中的列
        /// </summary>
        /// <returns></returns>
        private List<ColumnHeader> CreateGridColumn()
        {
            // Hidden config columns are skipped, so a header's index can differ from its index in
            // the config.
            List<ColumnHeader> gridColumns = new List<ColumnHeader>();
            //第一步：展示列创建控制
            for (int i = 0; i < BaseCodeSource.Items.Count; i++)
            {
                var column = BaseCodeSource.Items[i];
                if (!column.Visible)
                    continue;
                ColumnHeader newColumn = new ColumnHeader();
                newColumn.Name = column.DataPropertyName;
                newColumn.Text = column.HeaderText;
                newColumn.Width = column.Width;
                gridColumns.Add(newColumn);
            }
            return gridColumns;
        }

        /// <summary>
        /// 创建系统基础数据集合
        /// </summary>
        /// <returns></returns>
        private List<ListViewItem> CreateBaseCodeGroup()
        {
            List<ListViewItem> codeList = new List<ListViewItem>(); //构造返回结果
            DataTable baseCodeTable = this.BaseCodeSource.BindSource as DataTable;
            // When BindSource is not a DataTable, no system items are built.
            if (baseCodeTable == null)
                return codeList;
            foreach (DataRow row in baseCodeTable.Rows)
            {
                ListViewItem newItem = new ListViewItem(); //构造对象
                newItem.Group = Owner.Groups["系统默认项"];
                // The first visible column fills the item text and the rest fill sub-items. Each
                // is read by column name, so every visible column must exist in the table.
                newItem.Text = row[this.ListColumns[0].Name].ToString();
                newItem.Tag = row;
                for (int i = 1; i < this.ListColumns.Length; i++)
                {
                    ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem();
                    subItem.Text = row[this.ListColumns[i].Name].ToString();
                    newItem.SubItems.Add(subItem);
                }
                codeList.Add(newItem);
            }
            return codeList;
        }

        /// <summary>
        /// 创建用户基础数据结合
        /// </summary>
        /// <returns></returns>
        private List<ListViewItem> CreateUserCodeGroup()
        {
            List<ListViewItem> codeList = new List<ListViewItem>();
            // A null or empty source gives an empty list.
            if (UserCodeSource == null || UserCodeSource.Count == 0)
                return codeList;

            foreach (MUserCode userCode in UserCodeSource)
            {
                //新增加树节点
                ListViewItem myItem = this.CreateUserCodeItem(userCode);
                codeList.Add(myItem);
            }
            return codeList;
        }

        /// <summary>
        /// 构造列表项
        /// </summary>
        /// <param name="myModel"></param>
        /// <returns></returns>
        private ListViewItem CreateUserCodeItem(MUserCode myModel)
        {
            ListViewItem myItem = new ListViewItem();
            myItem.Group = Owner.Groups["用户自定义"];
            // The first two cells always come from CodeId and CodeName, whatever the visibility of
            // config columns 0 and 1.
            myItem.Text = myModel.CodeId;
            myItem.BackColor = System.Drawing.Color.LightBlue;
            myItem.ForeColor = System.Drawing.Color.Red;
            myItem.SubItems.Add(myModel.CodeName);
            // Hidden configured columns are skipped, as the headers skip them. For example, 5 visible
            // columns give CodeId, CodeName and GetCode(2) through GetCode(4), 5 cells in all.
            for (int i = 0; i < BaseCodeSource.Items.Count - 2; i++)
            {
                if (!BaseCodeSource.Items[i + 2].Visible)
                    continue;
                ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem();
                subItem.Text = myModel.GetCode(i + 2);
                subItem.ForeColor = System.Drawing.Color.Red;
                subItem.BackColor = System.Drawing.Color.LightBlue;
                myItem.SubItems.Add(subItem);
            }
            // The model is kept in Tag so DeleteUserCode can find it in UserCodeSource again.
            myItem.Tag = myModel;
            return myItem;
        }
        #endregion
    }
}
