/*
 * Shows a tree of code categories on the left and a virtual-mode list of the selected category's
 * codes on the right, and lets the user view, add, edit, delete and filter those codes. On load
 * the form requires BaseCodeParam, builds two root nodes and one child node per CodeItems entry,
 * and stores an MCodeInfo in every node's Tag. Selecting a node runs BindBaseCodeInfo, which loads
 * that node's MCodeInfo on first use through GetCurrentCodeConfig, keeps it in m_CurrentConfig and
 * rebuilds the list columns. The button and double-click handlers branch on CodeSort: BaseCode
 * entries go through FrmUserCode dialogs and the manager, other entries through the
 * MaintainConfig.OnDataMaintain callback followed by a rebind. The list pulls its rows by index
 * from m_CurrentConfig.ItemsCourceCache, so every row action assumes that cache belongs to the
 * node currently selected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using BRIRITOR.Common;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.CysaRel.Forms.Properties;
using BRIRITOR.CysaRel.Forms.Search;

namespace BRIRITOR.CysaRel.Forms.BaseData
{
    /// <summary>
    /// 基础代码维护界面
    /// </summary>
    internal partial class FrmBaseCode : UBaseForm
    {
        #region 变量
        
        /// <summary>
        /// Created once in the constructor; used to read the user codes for a code type and to
        /// delete user codes and maintain-table rows.
        /// </summary>
        BBaseCodeManage m_UpdateManager;
        /// <summary>
        /// Replaced by BindBaseCodeInfo on every node selection and null until the first one; the
        /// filter handlers test it for null, while the Add, Edit and Delete paths use it directly.
        /// </summary>
        MCodeInfo m_CurrentConfig;

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmBaseCode()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the skin colour overrides the SystemColors.Control
            // back colour the designer assigns to the tab page.
            t_tap_Control.BackColor = BRIRITOR.UStyle.StyleManage.SkinStyleManage.CurrentSkin.CommonBackColor;

            m_UpdateManager = new BBaseCodeManage();
        }

        #endregion

        #region 属性

        /// <summary>
        /// 窗口唯一ID
        /// </summary>
        public string ModuleId { get; set; }

        /// <summary>
        /// 获取或设置基础代码窗口的参数
        /// </summary>
        public MBaseCodeParam BaseCodeParam { get; set; }
        #endregion

        #region 事件处理

        /// <summary>
        /// 显示
        /// </summary>
        /// <param name="sender">触发源</param>
        /// <param name="e">事件参数</param>
        private void CodeBaseForm_Load(object sender, EventArgs e)
        {
            #region 代码
            // Skipped in the designer, where no BaseCodeParam is supplied.
            if (this.DesignMode) { return; }

            try
            {
                // The caller must set BaseCodeParam before the form loads; otherwise the exception
                // is shown by the catch below and the tree stays empty.
                if (this.BaseCodeParam == null)
                {
                    throw new CysaRelException(ExceptionType.System, Resources.H_2007);
                }

                //显示基础代码的维护窗口需要禁用快速检索
                if (FormConfig.ForbiddenCodeFilter)
                {
                    // The setting only hides the tree search control; the tree itself still loads.
                    this.t_uec_NodeSearch.Visible = false;
                }

                // In virtual mode the list holds no items of its own, so each visible row is
                // produced on demand by T_ltw_BaseCode_RetrieveVirtualItem.
                this.t_ltw_BaseCode.VirtualMode = true;
                this.t_ltw_BaseCode.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(this.T_ltw_BaseCode_RetrieveVirtualItem);

                //数据绑定
                this.BindBaseCodeTree();
                // Bound after BindBaseCodeTree so the search control sees the finished node set.
                this.t_uec_NodeSearch.BindTreeView(this.t_tvw_Code);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
            #endregion
        }

        /// <summary>
        /// 选择了某个节点
        /// </summary>
        /// <param name="sender">触发源</param>
        /// <param name="e">事件参数</param>
        private void t_tvw_Code_AfterSelect(object sender, TreeViewEventArgs e)
        {
            #region 代码
            try
            {
                if (e.Node == null) { return; }

                // The tab caption follows the selected category name.
                t_tap_Control.Text = e.Node.Text;
                this.BindBaseCodeInfo(e.Node);

                //Level为0是代表的是某个大类的根目录,那么就需要禁用这几个控件,用以防止界面显示错乱
                if (e.Node.Level == 0)
                {
                    this.t_btn_Add.Enabled = false;
                    this.t_btn_Edit.Enabled = false;
                    this.t_btn_Delete.Enabled = false;
                }
                else
                {
                    this.t_btn_Add.Enabled = true;
                    this.t_btn_Edit.Enabled = true;
                    this.t_btn_Delete.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
            #endregion
        }

        /// <summary>
        /// 双击数据行
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">事件参数</param>
        private void t_ltw_BaseCode_DoubleClick(object sender, EventArgs e)
        {
            #region 代码
            try
            {
                // A double-click with no selected row only shows a prompt.
                if (this.t_ltw_BaseCode.SelectedIndices.Count == 0)
                {
                    UMessageBox.Enter(Resources.H_2012);
                    return;
                }

                // Double-click calls EditBaseCodeData with onlyShow true, so system-level rows,
                // which Edit refuses, can still be viewed read-only.
                if (this.m_CurrentConfig.CodeParam.CodeSort == CodeSorts.BaseCode)
                {
                    this.EditBaseCodeData(true);
                }
                else
                {
                    this.EditMaintainData();
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
            #endregion
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="sender">触发源</param>
        /// <param name="e">事件参数</param>
        private void t_btn_Add_Click(object sender, EventArgs e)
        {
            #region 代码
            try
            {
                // Adding needs no selected row, only the current category.
                if (this.m_CurrentConfig.CodeParam.CodeSort == CodeSorts.BaseCode)
                {
                    this.AddBaseCodeData();
                }
                else
                {
                    bool retu = this.AddMaintainData();
                    if (!retu) { return; }

                    this.BindBaseCodeInfo(this.t_tvw_Code.SelectedNode);
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
            #endregion
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender">触发源</param>
        /// <param name="e">事件参数</param>
        private void t_btn_Delete_Click(object sender, EventArgs e)
        {
            #region 代码
            try
            {
                // Deleting works on the first selected row only.
                if (this.t_ltw_BaseCode.SelectedIndices.Count == 0)
                {
                    UMessageBox.Enter(Resources.H_2011);
                    return;
                }

                if (this.m_CurrentConfig.CodeParam.CodeSort == CodeSorts.BaseCode)
                {
                    this.DeleteBaseCodeData();
                }
                else
                {
                    this.DeleteMaintainData();
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
            #endregion
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="sender">触发源</param>
        /// <param name="e">事件参数</param>
        private void t_btn_Edit_Click(object sender, EventArgs e)
        {
            #region 代码
            try
            {
                if (this.t_ltw_BaseCode.SelectedIndices.Count == 0)
                {
                    UMessageBox.Enter(Resources.H_2012);
                    return;
                }

                // Same branch as the double-click, but with onlyShow false, so rows without an
                // MUserCode tag are refused instead of shown.
                if (this.m_CurrentConfig.CodeParam.CodeSort == CodeSorts.BaseCode)
                {
                    this.EditBaseCodeData(false);
                }
                else
                {
                    this.EditMaintainData();
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
            #endregion
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender">触发源</param>
        /// <param name="e">事件参数</param>
        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region 绑定基础代码树
        /// <summary>
        /// 绑定基础代码树
        /// </summary>
        private void BindBaseCodeTree()
        {
            #region 代码
            // The two root nodes get a bare MCodeInfo without a code parameter; being level 0,
            // selecting them disables Add, Edit and Delete.
            TreeNode baseCode = new TreeNode();
            baseCode.Name = "0";
            baseCode.Text = Resources.H_2013;
            baseCode.ImageIndex = 0;
            baseCode.Tag = new MCodeInfo(this.t_ltw_BaseCode);
            this.t_tvw_Code.Nodes.Add(baseCode);

            TreeNode maintainCode = new TreeNode();
            maintainCode.Name = "1";
            maintainCode.Text = Resources.H_2014;
            maintainCode.ImageIndex = 0;
            maintainCode.Tag = new MCodeInfo(this.t_ltw_BaseCode);
            this.t_tvw_Code.Nodes.Add(maintainCode);

            // Each configured item becomes a child node named by its CodeType, placed under the
            // base-code root when its CodeSort is BaseCode and under the maintain root otherwise.
            foreach (MCodeTreeParam childParam in this.BaseCodeParam.CodeItems)
            {
                MCodeInfo childInfo = new MCodeInfo(this.t_ltw_BaseCode, childParam);

                TreeNode childNode = new TreeNode();
                childNode.Name = childParam.CodeType;
                childNode.Text = childParam.CodeName;
                childNode.ImageIndex = 2;
                childNode.SelectedImageIndex = 2;
                childNode.Tag = childInfo;

                if (childParam.CodeSort == CodeSorts.BaseCode)
                {
                    baseCode.Nodes.Add(childNode);
                }
                else
                {
                    maintainCode.Nodes.Add(childNode);
                }
            }

            // Only the base-code branch is expanded; the maintain branch starts collapsed.
            baseCode.ExpandAll();
            #endregion
        }

        /// <summary>
        /// 绑定基础代码详细信息
        /// </summary>
        /// <param name="myNode">基础代节点</param>
        private void BindBaseCodeInfo(TreeNode myNode)
        {
            #region 代码
            // Without the AfterSelectBaseCode callback nothing is rebound and m_CurrentConfig
            // keeps whatever it held before.
            if (this.BaseCodeParam.AfterSelectBaseCode == null) { return; }

            // The list is cleared before the new config is fetched, so a node whose data cannot be
            // loaded shows an empty list.
            this.t_ltw_BaseCode.Columns.Clear();
            this.t_ltw_BaseCode.Items.Clear();

            this.m_CurrentConfig = this.GetCurrentCodeConfig(myNode);

            // A Tag that is not an MCodeInfo, or a config that did not finish loading, leaves the
            // list empty.
            if (this.m_CurrentConfig == null) { return; }
            if (!this.m_CurrentConfig.IsInitialization) { return; }

            // Columns come from the config; Invalidate is called on the config only after they are
            // in place.
            this.t_ltw_BaseCode.Columns.AddRange(this.m_CurrentConfig.ListColumns);
            this.m_CurrentConfig.Invalidate();
            #endregion
        }

        /// <summary>
        /// 获取当前节点的基础代码参数
        /// </summary>
        /// <param name="myNode">维护代码树中选定的节点</param>
        /// <returns>当前节点的基础代码参数</returns>
        private MCodeInfo GetCurrentCodeConfig(TreeNode myNode)
        {
            #region 代码
            // Returns null for nodes whose Tag is not an MCodeInfo.
            MCodeInfo myInfo = myNode.Tag as MCodeInfo;
            if (myInfo == null) { return null; }

            // A node loaded before is reused after Reset(true), so the AfterSelectBaseCode
            // callback and the user-code query run only on the first successful visit.
            if (myInfo.IsInitialization)
            {
                myInfo.Reset(true);
                return myInfo;
            }

            // When the callback returns null the info is returned without EndInit, so
            // BindBaseCodeInfo shows nothing and the next selection of the node calls the callback
            // again.
            myInfo.BaseCodeSource = this.BaseCodeParam.AfterSelectBaseCode(myInfo.CodeParam);
            if (myInfo.BaseCodeSource == null) { return myInfo; }

            //获取用户可维护代码
            myInfo.UserCodeSource = this.m_UpdateManager.GetUserCodeCollection(myInfo.CodeType);

            // EndInit runs last, after both sources are set, and BindBaseCodeInfo checks
            // IsInitialization before binding.
            myInfo.EndInit();
            return myInfo;
            #endregion
        }

        #endregion

        #region 代辅助方法
        /// <summary>
        /// 延迟计算RetrieveVirtualItem事件
        /// </summary>
        /// <param name="sender">触发事件的类对象</param>
        /// <param name="e">事件参数</param>
        private void T_ltw_BaseCode_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            #region 代码

            // Returns without supplying an item when no config is current or its cache is missing
            // or empty.
            if (!(this.m_CurrentConfig != null && this.m_CurrentConfig.ItemsCourceCache != null) || this.m_CurrentConfig.ItemsCourceCache.Count == 0) { return; }

            try
            {
                // The virtual index maps straight onto the cache, which is why the edit and delete
                // paths also read the cache with SelectedIndices[0].
                e.Item = this.m_CurrentConfig.ItemsCourceCache[e.ItemIndex];

                //清理GC，只绑定一次
                if (e.ItemIndex == this.m_CurrentConfig.ItemsCourceCache.Count)
                {
                    this.m_CurrentConfig.ItemsCourceCache = null;
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }

            #endregion
        }

        #endregion

        #region 基础代码维护
        /// <summary>
        /// 添加基础代码维护
        /// </summary>
        private void AddBaseCodeData()
        {
            #region 代码
            // Opens FrmUserCode in add mode with the category's parameter and base-code source;
            // only after OK is the new code handed to the config through AddUserCode.
            FrmUserCode form = new FrmUserCode();
            form.CurrentParam = this.m_CurrentConfig.CodeParam;
            form.CurrentStyle = this.m_CurrentConfig.BaseCodeSource;
            form.IsAddCode = true;

            form.ShowDialog();
            if (form.DialogResult != DialogResult.OK) { return; }

            this.m_CurrentConfig.AddUserCode(form.EditUserCode);
            #endregion
        }

        /// <summary>
        /// 编辑基础代码维护
        /// </summary>
        /// <param name="onlyShow">表示是否近显示数据</param>
        private void EditBaseCodeData(bool onlyShow)
        {
            #region 代码
            // Rows are looked up through the cache because in virtual mode the list's selection is
            // held as indices.
            int myIndex = this.t_ltw_BaseCode.SelectedIndices[0];
            ListViewItem myItem = this.m_CurrentConfig.ItemsCourceCache[myIndex];
            MUserCode myCode = myItem.Tag as MUserCode;

            //系统级代码
            if (myCode == null)
            {
                // The caller decides: double-click shows the row read-only, the Edit button shows
                // a refusal message.
                if (onlyShow)
                {
                    this.ShowBaseCodeData(myItem);
                }
                else
                {
                    UMessageBox.Enter(Resources.H_2015);
                }
                return;
            }

            FrmUserCode form = new FrmUserCode();
            form.CurrentParam = this.m_CurrentConfig.CodeParam;
            form.CurrentStyle = this.m_CurrentConfig.BaseCodeSource;
            form.IsAddCode = false;
            form.EditUserCode = myCode;

            form.ShowDialog();
            if (form.DialogResult != DialogResult.OK) { return; }

            // After OK the row's texts are rewritten from the MUserCode in its Tag.
            this.ReSetListViewItem(myItem);
            #endregion
        }
        
        /// <summary>
        /// 显示基础代码维护
        /// </summary>
        /// <param name="myItem">当前选中的ListView行</param>
        private void ShowBaseCodeData(ListViewItem myItem)
        {
            #region 代码
            // Builds a temporary code from the row texts: column 0 is the id, column 1 the name,
            // and column i from 2 on goes to attribute "C" + (i - 1), so SubItems[2] becomes C1
            // and SubItems[4] becomes C3.
            MUserCode editCode = new MUserCode();
            editCode.CodeId = myItem.Text;
            editCode.CodeName = myItem.SubItems[1].Text;

            for (int i = 2; i < myItem.SubItems.Count; i++)
            {
                string attributeName = "C" + (i - 1).ToString();
                editCode.ModelInstance.SetAttributeValue(attributeName, myItem.SubItems[i].Text);
            }

            FrmUserCode form = new FrmUserCode();
            form.CurrentParam = this.m_CurrentConfig.CodeParam;
            form.CurrentStyle = this.m_CurrentConfig.BaseCodeSource;
            form.IsAddCode = false;
            form.EditUserCode = editCode;
            // Opened read-only and its result ignored, so nothing from this dialog is saved.
            form.IsReadOnly = true;

            form.ShowDialog();
            #endregion
        }

        /// <summary>
        /// 需进行删除基础代码维护
        /// </summary>
        private void DeleteBaseCodeData()
        {
            #region 代码
            int myIndex = this.t_ltw_BaseCode.SelectedIndices[0];
            ListViewItem myItem = this.m_CurrentConfig.ItemsCourceCache[myIndex];
            MUserCode myCode = myItem.Tag as MUserCode;

            // Rows with no MUserCode tag are system-level and cannot be deleted.
            if (myCode == null)
            {
                UMessageBox.Enter(Resources.H_2016);
                return;
            }

            // The confirmation text includes the code id; any answer other than Yes cancels.
            DialogResult result = UMessageBox.Ask(string.Format(Resources.H_2017, myCode.CodeId));
            if (result != DialogResult.Yes) { return; }

            // The stored code is deleted first; the row is removed from the config only if that
            // call returns without throwing.
            m_UpdateManager.DeleteUserBaseData(myCode);

            this.m_CurrentConfig.DeleteUserCode(myItem);
            #endregion
        }

        /// <summary>
        /// 修改并重置listViewItem
        /// </summary>
        /// <param name="myItem">ListViewItem</param>
        private void ReSetListViewItem(ListViewItem myItem)
        {
            #region 代码
            // Called only from EditBaseCodeData after its null check, so the Tag is an MUserCode
            // here.
            MUserCode myCode = myItem.Tag as MUserCode;
            myItem.Text = myCode.CodeId;
            myItem.SubItems[1].Text = myCode.CodeName;

            // Writes the columns from index 2 on, one per base-code item beyond the first two;
            // with five items, i runs 0 to 2 and fills SubItems 2, 3 and 4 from GetCode(2) to
            // GetCode(4).
            for (int i = 0; i < this.m_CurrentConfig.BaseCodeSource.Items.Count - 2; i++)
            {
                myItem.SubItems[i + 2].Text = myCode.GetCode(i + 2);
            }
            #endregion
        }

        #endregion

        #region 维护代码维护
        /// <summary>
        /// 添加维护代码
        /// </summary>
        /// <returns>处理结果</returns>
        private bool AddMaintainData()
        {
            #region 代码
            // A null row asks the callback to add a new record; a false result leaves the list as
            // it is.
            bool retu = this.m_CurrentConfig.CodeParam.MaintainConfig.OnDataMaintain(this.m_CurrentConfig.CodeParam.MaintainConfig, null);
            if (!retu) { return false; }

            //重新赋值
            this.m_CurrentConfig.Reset(false);
            this.BindBaseCodeInfo(this.t_tvw_Code.SelectedNode);
            return retu;
            #endregion
        }

        /// <summary>
        /// 编辑维护代码
        /// </summary>
        /// <returns>处理结果</returns>
        private bool EditMaintainData()
        {
            #region 代码
            int myIndex = this.t_ltw_BaseCode.SelectedIndices[0];
            ListViewItem myItem = this.m_CurrentConfig.ItemsCourceCache[myIndex];
            // Rows of maintain categories carry their DataRow in the Tag, which is passed to the
            // callback for editing.
            DataRow myRow = myItem.Tag as DataRow;

            bool retu = this.m_CurrentConfig.CodeParam.MaintainConfig.OnDataMaintain(this.m_CurrentConfig.CodeParam.MaintainConfig, myRow);
            if (!retu) { return false; }

            //重新赋值
            this.m_CurrentConfig.Reset(false);
            this.BindBaseCodeInfo(this.t_tvw_Code.SelectedNode);
            return retu;
            #endregion
        }

        /// <summary>
        /// 删除维护代码
        /// </summary>
        /// <returns>处理结果</returns>
        private bool DeleteMaintainData()
        {
            #region 代码
            // The question comes before the selected row is read, so cancelling touches nothing.
            DialogResult result = UMessageBox.Ask(Resources.H_2135);
            if (result != DialogResult.Yes) { return false; }

            int myIndex = this.t_ltw_BaseCode.SelectedIndices[0];
            ListViewItem myItem = this.m_CurrentConfig.ItemsCourceCache[myIndex];
            DataRow myRow = myItem.Tag as DataRow;
            // The key value is read from the DataRow column named by PrimaryName and passed with
            // TableName to the manager's DeleteData.
            string primaryValve = myRow[this.m_CurrentConfig.CodeParam.MaintainConfig.PrimaryName].ToString();

            //删除数据
            this.m_UpdateManager.DeleteData(this.m_CurrentConfig.CodeParam.MaintainConfig.TableName, 
                this.m_CurrentConfig.CodeParam.MaintainConfig.PrimaryName, primaryValve);
            // The row is removed from the config directly, without rebinding the list.
            this.m_CurrentConfig.DeleteUserCode(myItem);

            return false;
            #endregion
        }
        #endregion

        #region 基础代码节点检->枣树索引
        /// <summary>
        /// 索引文本框的内容发送变化
        /// </summary>
        /// <param name="sender">触发源</param>
        /// <param name="e">事件参数</param>
        private void t_txt_Filter_KeyDown(object sender, KeyEventArgs e)
        {
            #region 代码
            // Only the Enter key applies the filter, and only once a node has been selected.
            if (e.KeyCode != Keys.Return || this.m_CurrentConfig == null) { return; }

            try
            {
                this.m_CurrentConfig.DataFilter(this.t_txt_Filter.Text);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
            #endregion
        }

        /// <summary>
        /// 查询信息
        /// </summary>
        /// <param name="sender">触发源</param>
        /// <param name="e">事件参数</param>
        private void t_btn_Search_Click(object sender, EventArgs e)
        {
            #region 代码
            if (this.m_CurrentConfig == null) { return; }

            try
            {
                // Applies the same filter as pressing Enter in the filter box.
                this.m_CurrentConfig.DataFilter(this.t_txt_Filter.Text);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
            #endregion
        }

        /// <summary>
        /// 清空索引
        /// </summary>
        /// <param name="sender">触发源</param>
        /// <param name="e">事件参数</param>
        private void t_txt_Filter_EditButtonClick(object sender, EventArgs e)
        {
            #region 代码
            if (this.m_CurrentConfig == null) { return; }

            try
            {
                // The text is cleared as well, so the box matches the now unfiltered list.
                this.t_txt_Filter.Text = string.Empty;
                this.m_CurrentConfig.DataFilter(string.Empty);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
            #endregion
        }

        #endregion
    }
}
