/*
 * Runs a modal dialog where the user picks items from a tree of available groups and arranges them
 * in an ItemSettingPanel, which holds all the editing state. The caller sets GroupId (and
 * AllowGroup if needed), then calls BindSource with the source and the default groups. BindSource
 * fills the left tree and passes the source to the panel. Add, rename, delete, move and group
 * buttons, plus a double-click on the left tree, forward their work to the panel. Selection and
 * check-box events from both trees switch the buttons on and off. OK copies the panel's
 * GetPageSource into Result and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.UStyle.PageContainerEx
{
    /// <summary>
    /// Result stays null unless the user confirms with OK.
    /// </summary>
    internal class PageItemSettingForm : UBaseForm
    {
        public PageItemSettingForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 绑定数据源对象
        /// </summary>
        private MPageSource m_BindSource = null;

        /// <summary>
        /// 最终设置好的展示项对象
        /// </summary>
        public MPageSource Result { get; private set; }

        /// <summary>
        /// 是否允许分组
        /// </summary>
        public bool AllowGroup
        {
            // AllowGroup is not stored here; it reads and writes the panel's property directly,
            // and the designer sets it to true.
            get { return t_ucShowItems.AllowGroup; }
            set { t_ucShowItems.AllowGroup = value; }
        }

        /// <summary>
        /// 分组主键
        /// </summary>
        public string GroupId { get; set; }

        #region 构建树的Node
        /// <summary>
        /// 创建一个组的树节点
        /// </summary>
        /// <param name="myGroup"></param>
        /// <param name="bindTree"></param>
        /// <returns></returns>
        private TreeNode CreateGroupNode(MPageGroup myGroup, TreeView bindTree)
        {
            TreeNode t_node = new TreeNode();
            // The name joins the tree name, "Group_" and the title, so a tree named "t_tvTotal"
            // and title "Base" give "t_tvTotalGroup_Base".
            t_node.Name = bindTree.Name + "Group_" + myGroup.Title;
            t_node.Text = myGroup.Title;
            // Group nodes carry an MPageGroup in Tag, so an "as MPageItem" cast on a group node
            // yields null.
            t_node.Tag = myGroup;

            return t_node;
        }

        /// <summary>
        /// 创建一个字段的树节点
        /// </summary>
        /// <param name="model"></param>
        /// <param name="prefix"></param>
        /// <returns></returns>
        private TreeNode CreateItemNode(MPageItem model, string prefix = "Show")
        {
            TreeNode t_node = new TreeNode();
            // The prefix keeps items apart by tree: prefix "Total" and ItemName "Age" give
            // "item_TotalAge", while the default gives "item_ShowAge".
            t_node.Name = "item_" + prefix + model.ItemName;
            t_node.Text = model.Title;
            t_node.Tag = model;

            return t_node;
        }
        #endregion

        #region 绑定数据源
        /// <summary>
        /// 绑定树
        /// </summary>
        /// <param name="groupCollection"></param>
        private void BindTotalTree(List<MPageGroup> groupCollection)
        {
            // Returning on a null or empty list means the later Nodes[0] access only runs after at
            // least one group node was added. Existing nodes are never cleared, so a second call
            // appends another copy of every group.
            if (groupCollection == null || groupCollection.Count == 0) return;

            foreach (MPageGroup t_group in groupCollection)
            {
                TreeNode t_node = CreateGroupNode(t_group, t_tvTotal);
                foreach (MPageItem t_item in t_group.Items)
                {
                    TreeNode t_chile = CreateItemNode(t_item, "Total");
                    t_node.Nodes.Add(t_chile);
                }

                // The group node is added only after its children are attached, so each group node
                // enters the tree with its full child list.
                this.t_tvTotal.Nodes.Add(t_node);
            }

            // Only the first group is expanded; the others stay collapsed.
            if (this.t_tvTotal.Nodes[0] != null) this.t_tvTotal.Nodes[0].ExpandAll();
        }

        /// <summary>
        /// 绑定源数据
        /// </summary>
        /// <param name="model"></param>
        /// <param name="defaultGroups"></param>
        public void BindSource(MPageSource model, List<MPageGroup> defaultGroups)
        {
            // BindSource reads model.IsGroup at once, so model must not be null.
            m_BindSource = model;

            //设置添加分组按钮
            this.t_btnAddGroup.Visible = model.IsGroup;
            // The three group buttons are visible only when the source is grouped; their Enabled
            // state is handled separately by the selection events.
            this.t_btnModifyGroup.Visible = model.IsGroup;
            this.t_btnDeleteGroup.Visible = model.IsGroup;

            //绑定树
            BindTotalTree(defaultGroups);

            //设置分组主键
            this.t_ucShowItems.GroupId = this.GroupId;
            // GroupId is copied to the panel only here, just before BindData, so setting this
            // form's GroupId after BindSource does not reach the panel.
            this.t_ucShowItems.BindData(model);
        }
        #endregion

        #region 下属控件事件
        /// <summary>
        /// 选中树节点触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_tvTotal_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node == null) return;
            // Level 0 nodes are groups, so Add is enabled only when an item node is selected.
            this.t_btnAddItem.Enabled = e.Node.Level == 0 ? false : true;
        }

        /// <summary>
        /// 从可选择的字段树中，双击直接添加字段
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_tvTotal_DoubleClick(object sender, EventArgs e)
        {
            // This path skips the Enabled check the Add button relies on. Double-clicking a group
            // node therefore passes a null model to AddItem.
            if (this.t_tvTotal.SelectedNode == null) return;

            try
            {
                MPageItem model = this.t_tvTotal.SelectedNode.Tag as MPageItem;
                this.t_ucShowItems.AddItem(model);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 添加字段按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btnAddItem_Click(object sender, EventArgs e)
        {
            if (this.t_tvTotal.SelectedNode == null) return;
            try
            {
                // The Add button is disabled for group nodes by AfterSelect, so here Tag is
                // normally an MPageItem.
                MPageItem model = this.t_tvTotal.SelectedNode.Tag as MPageItem;
                this.t_ucShowItems.AddItem(model);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 重命名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btnReNameItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Rename acts on the panel's own current selection. Any exception is shown in a
                // message box instead of leaving the handler, which is the pattern every edit
                // button follows.
                this.t_ucShowItems.ReNameItem();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 移除字段按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btnDeleteItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.t_ucShowItems.DeleteItem();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btnEnter_Click(object sender, EventArgs e)
        {
            // Result is a snapshot taken at the moment OK is clicked; later changes to the panel
            // do not affect it.
            this.Result = this.t_ucShowItems.GetPageSource();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves Result unassigned, so callers should read it only when the dialog
            // returns OK.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 添加组
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btnAddGroup_Click(object sender, EventArgs e)
        {
            try
            {
                this.t_ucShowItems.AddGroup();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 修改组名按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btnModifyGroup_Click(object sender, EventArgs e)
        {
            try
            {
                this.t_ucShowItems.ModifyGroup();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 删除组按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btnDeleteGroup_Click(object sender, EventArgs e)
        {
            try
            {
                this.t_ucShowItems.DeleteGroup();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 已展示字段树选择节点后触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_ucShowItems_AfterSelectedNode(object sender, TreeViewEventArgs e)
        {
            if (e.Node == null) return;

            // In grouped mode, level 0 nodes are groups: a group node enables the group buttons,
            // and an item node enables only item deletion.
            if (this.t_ucShowItems.IsGroup)
            {
                if (e.Node.Level == 0)
                {
                    this.t_btnDeleteItem.Enabled = false;
                    this.t_btnDeleteGroup.Enabled = true;
                    this.t_btnModifyGroup.Enabled = true;
                }
                else
                {
                    this.t_btnDeleteItem.Enabled = true;
                    this.t_btnDeleteGroup.Enabled = false;
                    this.t_btnModifyGroup.Enabled = false;
                }
            }
            else
            {
                // Without grouping, every node is an item. Delete Group keeps whatever state it
                // last had, and it is hidden anyway when the source is not grouped.
                this.t_btnDeleteItem.Enabled = true;
                this.t_btnModifyGroup.Enabled = false;
            }
        }

        /// <summary>
        /// 已展示字段树复选框选择后
        /// </summary>
        /// <param name="isChecked"></param>
        /// <param name="selectedNode"></param>
        private void t_ucShowItems_AfterCheckBoxChanged(bool isChecked, TreeNode selectedNode)
        {
            // Add Group follows only the state of the latest check change. Delete Group is turned
            // off after any check change until a group node is selected again.
            this.t_btnAddGroup.Enabled = isChecked;
            this.t_btnDeleteGroup.Enabled = false;
        }

        /// <summary>
        /// 向上移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btnMoveUp_Click(object sender, EventArgs e)
        {
            try
            {
                // Moving acts on the node selected in the panel, and exceptions raised there are
                // reported in a message box.
                this.t_ucShowItems.TreeNodeMoveUp();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 向下移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btnMoveDown_Click(object sender, EventArgs e)
        {
            try
            {
                this.t_ucShowItems.TreeNodeMoveDown();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        #endregion

        #region Designer
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; base.Dispose handles the controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer layout puts the available-items tree in a group box on the left, the button
        /// column at x=257, and the panel on the right. Delete Group and Modify Group start
        /// disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_tvTotal = new BRIRITOR.UStyle.UTreeView(this.components);
            this.t_btnAddItem = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btnDeleteItem = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btnMoveUp = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btnMoveDown = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btnAddGroup = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btnDeleteGroup = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btnEnter = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btnCancel = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btnModifyGroup = new BRIRITOR.UStyle.UButton(this.components);
            this.t_gbAll = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_ucShowItems = new BRIRITOR.UStyle.PageContainerEx.ItemSettingPanel();
            this.t_btnReNameItem = new BRIRITOR.UStyle.UButton(this.components);
            this.t_gbAll.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_tvTotal
            // 
            this.t_tvTotal.BackColor = System.Drawing.Color.White;
            this.t_tvTotal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_tvTotal.ItemHeight = 18;
            this.t_tvTotal.Location = new System.Drawing.Point(3, 17);
            this.t_tvTotal.Name = "t_tvTotal";
            this.t_tvTotal.Size = new System.Drawing.Size(224, 323);
            this.t_tvTotal.TabIndex = 1;
            this.t_tvTotal.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.t_tvTotal_AfterSelect);
            this.t_tvTotal.DoubleClick += new System.EventHandler(this.t_tvTotal_DoubleClick);
            // 
            // t_btnAddItem
            // 
            this.t_btnAddItem.BackColor = System.Drawing.Color.Transparent;
            this.t_btnAddItem.Location = new System.Drawing.Point(257, 146);
            this.t_btnAddItem.Name = "t_btnAddItem";
            this.t_btnAddItem.Size = new System.Drawing.Size(70, 23);
            this.t_btnAddItem.TabIndex = 5;
            this.t_btnAddItem.Text = ">>";
            this.t_btnAddItem.UseVisualStyleBackColor = false;
            this.t_btnAddItem.Click += new System.EventHandler(this.t_btnAddItem_Click);
            // 
            // t_btnDeleteItem
            // 
            this.t_btnDeleteItem.BackColor = System.Drawing.Color.Transparent;
            this.t_btnDeleteItem.Location = new System.Drawing.Point(257, 175);
            this.t_btnDeleteItem.Name = "t_btnDeleteItem";
            this.t_btnDeleteItem.Size = new System.Drawing.Size(70, 23);
            this.t_btnDeleteItem.TabIndex = 6;
            this.t_btnDeleteItem.Text = "<<";
            this.t_btnDeleteItem.UseVisualStyleBackColor = false;
            this.t_btnDeleteItem.Click += new System.EventHandler(this.t_btnDeleteItem_Click);
            // 
            // t_btnMoveUp
            // 
            this.t_btnMoveUp.BackColor = System.Drawing.Color.Transparent;
            this.t_btnMoveUp.Location = new System.Drawing.Point(257, 65);
            this.t_btnMoveUp.Name = "t_btnMoveUp";
            this.t_btnMoveUp.Size = new System.Drawing.Size(70, 23);
            this.t_btnMoveUp.TabIndex = 7;
            this.t_btnMoveUp.Text = "上移";
            this.t_btnMoveUp.UseVisualStyleBackColor = false;
            this.t_btnMoveUp.Click += new System.EventHandler(this.t_btnMoveUp_Click);
            // 
            // t_btnMoveDown
            // 
            this.t_btnMoveDown.BackColor = System.Drawing.Color.Transparent;
            this.t_btnMoveDown.Location = new System.Drawing.Point(257, 94);
            this.t_btnMoveDown.Name = "t_btnMoveDown";
            this.t_btnMoveDown.Size = new System.Drawing.Size(70, 23);
            this.t_btnMoveDown.TabIndex = 8;
            this.t_btnMoveDown.Text = "下移";
            this.t_btnMoveDown.UseVisualStyleBackColor = false;
            this.t_btnMoveDown.Click += new System.EventHandler(this.t_btnMoveDown_Click);
            // 
            // t_btnAddGroup
            // 
            this.t_btnAddGroup.BackColor = System.Drawing.Color.Transparent;
            this.t_btnAddGroup.Location = new System.Drawing.Point(257, 307);
            this.t_btnAddGroup.Name = "t_btnAddGroup";
            this.t_btnAddGroup.Size = new System.Drawing.Size(70, 23);
            this.t_btnAddGroup.TabIndex = 9;
            this.t_btnAddGroup.Text = "加组";
            this.t_btnAddGroup.UseVisualStyleBackColor = false;
            this.t_btnAddGroup.Click += new System.EventHandler(this.t_btnAddGroup_Click);
            // 
            // t_btnDeleteGroup
            // 
            this.t_btnDeleteGroup.BackColor = System.Drawing.Color.Transparent;
            this.t_btnDeleteGroup.Enabled = false;
            this.t_btnDeleteGroup.Location = new System.Drawing.Point(257, 365);
            this.t_btnDeleteGroup.Name = "t_btnDeleteGroup";
            this.t_btnDeleteGroup.Size = new System.Drawing.Size(70, 23);
            this.t_btnDeleteGroup.TabIndex = 10;
            this.t_btnDeleteGroup.Text = "删组";
            this.t_btnDeleteGroup.UseVisualStyleBackColor = false;
            this.t_btnDeleteGroup.Click += new System.EventHandler(this.t_btnDeleteGroup_Click);
            // 
            // t_btnEnter
            // 
            this.t_btnEnter.BackColor = System.Drawing.Color.Transparent;
            this.t_btnEnter.Location = new System.Drawing.Point(423, 398);
            this.t_btnEnter.Name = "t_btnEnter";
            this.t_btnEnter.Size = new System.Drawing.Size(70, 23);
            this.t_btnEnter.TabIndex = 11;
            this.t_btnEnter.Text = "确定";
            this.t_btnEnter.UseVisualStyleBackColor = false;
            this.t_btnEnter.Click += new System.EventHandler(this.t_btnEnter_Click);
            // 
            // t_btnCancel
            // 
            this.t_btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btnCancel.Location = new System.Drawing.Point(499, 398);
            this.t_btnCancel.Name = "t_btnCancel";
            this.t_btnCancel.Size = new System.Drawing.Size(70, 23);
            this.t_btnCancel.TabIndex = 12;
            this.t_btnCancel.Text = "取消";
            this.t_btnCancel.UseVisualStyleBackColor = false;
            this.t_btnCancel.Click += new System.EventHandler(this.t_btnCancel_Click);
            // 
            // t_btnModifyGroup
            // 
            this.t_btnModifyGroup.BackColor = System.Drawing.Color.Transparent;
            this.t_btnModifyGroup.Enabled = false;
            this.t_btnModifyGroup.Location = new System.Drawing.Point(257, 336);
            this.t_btnModifyGroup.Name = "t_btnModifyGroup";
            this.t_btnModifyGroup.Size = new System.Drawing.Size(70, 23);
            this.t_btnModifyGroup.TabIndex = 13;
            this.t_btnModifyGroup.Text = "改组";
            this.t_btnModifyGroup.UseVisualStyleBackColor = false;
            this.t_btnModifyGroup.Click += new System.EventHandler(this.t_btnModifyGroup_Click);
            // 
            // t_gbAll
            // 
            this.t_gbAll.BackColor = System.Drawing.Color.Transparent;
            this.t_gbAll.CaptionTextFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_gbAll.Controls.Add(this.t_tvTotal);
            this.t_gbAll.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.TopLine;
            this.t_gbAll.Location = new System.Drawing.Point(12, 48);
            this.t_gbAll.Name = "t_gbAll";
            this.t_gbAll.Size = new System.Drawing.Size(230, 343);
            this.t_gbAll.TabIndex = 14;
            this.t_gbAll.TabStop = false;
            this.t_gbAll.Text = "可选择展示的项";
            // 
            // t_ucShowItems
            // 
            this.t_ucShowItems.AllowGroup = true;
            this.t_ucShowItems.BackColor = System.Drawing.Color.Transparent;
            this.t_ucShowItems.GroupId = null;
            this.t_ucShowItems.Location = new System.Drawing.Point(341, 48);
            this.t_ucShowItems.Name = "t_ucShowItems";
            this.t_ucShowItems.Size = new System.Drawing.Size(230, 343);
            this.t_ucShowItems.TabIndex = 15;
            this.t_ucShowItems.AfterSelectedNode += new System.Windows.Forms.TreeViewEventHandler(this.t_ucShowItems_AfterSelectedNode);
            this.t_ucShowItems.AfterCheckBoxChanged += new CheckBoxChangedEventHandle(this.t_ucShowItems_AfterCheckBoxChanged);
            // 
            // t_btnReNameItem
            // 
            this.t_btnReNameItem.BackColor = System.Drawing.Color.Transparent;
            this.t_btnReNameItem.Location = new System.Drawing.Point(257, 204);
            this.t_btnReNameItem.Name = "t_btnReNameItem";
            this.t_btnReNameItem.Size = new System.Drawing.Size(70, 23);
            this.t_btnReNameItem.TabIndex = 16;
            this.t_btnReNameItem.Text = "重命名";
            this.t_btnReNameItem.UseVisualStyleBackColor = false;
            this.t_btnReNameItem.Click += new System.EventHandler(this.t_btnReNameItem_Click);
            // 
            // PageItemSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(583, 434);
            this.Controls.Add(this.t_btnReNameItem);
            this.Controls.Add(this.t_ucShowItems);
            this.Controls.Add(this.t_gbAll);
            this.Controls.Add(this.t_btnModifyGroup);
            this.Controls.Add(this.t_btnCancel);
            this.Controls.Add(this.t_btnEnter);
            this.Controls.Add(this.t_btnDeleteGroup);
            this.Controls.Add(this.t_btnAddGroup);
            this.Controls.Add(this.t_btnMoveDown);
            this.Controls.Add(this.t_btnMoveUp);
            this.Controls.Add(this.t_btnDeleteItem);
            this.Controls.Add(this.t_btnAddItem);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PageItemSettingForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "UStylePageItemSettingForm";
            this.t_gbAll.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region 树
        private UTreeView t_tvTotal;
        #endregion

        #region 按钮们
        private UButton t_btnAddItem;
        private UButton t_btnDeleteItem;
        private UButton t_btnMoveUp;
        private UButton t_btnMoveDown;
        private UButton t_btnAddGroup;
        private UButton t_btnDeleteGroup;

        private UButton t_btnEnter;
        private UButton t_btnCancel;
        private UButton t_btnModifyGroup;
        #endregion

        private UGroupBox t_gbAll;
        /// <summary>
        /// The panel owns the edited page source; this form only forwards commands to it and reads
        /// the result back on OK.
        /// </summary>
        private ItemSettingPanel t_ucShowItems;
        private UButton t_btnReNameItem;
        #endregion
    }
}
