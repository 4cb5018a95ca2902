/*
 * A modal editor for a custom menu. On load it fills the left list with default page items
 * returned by the OnLoadDefaultPageItem delegate. The user adds those items by button or
 * double-click, or creates a new item through the drop-down menu and AddPageItemForm. The
 * right-hand ItemSettingPanel holds the edited tree and does the moving, grouping and deleting.
 * The enter button reads the panel's page source into Result and closes with DialogResult.OK. Tree
 * selection and checkbox events turn the group and item buttons on and off. Set GroupId before
 * calling BindSource, because the value is copied into the panel only at bind time.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.Properties;

namespace BRIRITOR.UStyle.PageContainerEx
{
    internal partial class AddCustomItemForm : UBaseForm
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AddCustomItemForm()
        {
            // Builds and wires every control, so the AllowGroup property and BindSource must not
            // be used before this call.
            InitializeComponent();
        }

        /// <summary>
        /// 返回的实体值
        /// </summary>
        public MPageSource Result { get; private set; }

        /// <summary>
        /// 是否允许分组 
        /// </summary>
        public bool AllowGroup
        {
            get
            {
                // Passes straight through to the tree panel; the form keeps no copy of its own.
                return t_ucShowTree.AllowGroup;
            }
            set
            {
                t_ucShowTree.AllowGroup = value;
            }
        }

        /// <summary>
        /// 分组ID
        /// </summary>
        public string GroupId { get; set; }

        /// <summary>
        /// 加载默认的PageItem
        /// </summary>
        public PageDefaultItemEventHandle OnLoadDefaultPageItem { get; set; }

        /// <summary>
        /// 绑定数据源
        /// </summary>
        /// <param name="model"></param>
        public void BindSource(MPageSource model)
        {
            // Must come before BindData so that the binding sees the group id; changing GroupId
            // after BindSource does not reach the panel.
            t_ucShowTree.GroupId = this.GroupId;
            t_ucShowTree.BindData(model);
            // After binding, adding groups is allowed only if the panel reports that it is in
            // group mode.
            t_btnAddGroup.Enabled = t_ucShowTree.IsGroup;
        }

        /// <summary>
        /// 向上移动
        /// </summary>       
        private void t_btnMoveUp_Click(object sender, EventArgs e)
        {
            // Each panel action in these handlers shows its exception in a message box, so a
            // failure leaves the dialog open.
            try
            {
                t_ucShowTree.TreeNodeMoveUp();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 向下移动
        /// </summary>        
        private void t_btnMoveDown_Click(object sender, EventArgs e)
        {
            try
            {
                t_ucShowTree.TreeNodeMoveDown();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 添加分组
        /// </summary>  
        private void t_btnAddGroup_Click(object sender, EventArgs e)
        {
            try
            {
                t_ucShowTree.AddGroup();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 修改分组名称
        /// </summary>       
        private void t_btnModifyGroup_Click(object sender, EventArgs e)
        {
            try
            {
                t_ucShowTree.ModifyGroup();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 删除分组
        /// </summary>        
        private void t_btnDeleteGroup_Click(object sender, EventArgs e)
        {
            try
            {
                t_ucShowTree.DeleteGroup();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 确定
        /// </summary>        
        private void t_btnEnter_Click(object sender, EventArgs e)
        {
            try
            {
                // Result is assigned only when GetPageSource succeeds; if it throws, the dialog
                // stays open and Result keeps its earlier value.
                Result = t_ucShowTree.GetPageSource();
                //返回成功值
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 取消
        /// </summary>       
        private void t_btnCancel_Click(object sender, EventArgs e)
        {
            // Closing a dialog shown with ShowDialog without setting DialogResult makes it return
            // Cancel, so callers see no Result change.
            this.Close();
        }

        /// <summary>
        /// 选中状态改变
        /// </summary>        
        private void t_ucShowTree_AfterCheckBoxChanged(bool isChecked, TreeNode selectedNode)
        {
            // Unchecking turns off both group buttons. When checked with a node selected, only a
            // top-level node (Level 0) enables delete group; with no node selected, that button
            // keeps its current state.
            t_btnAddGroup.Enabled = isChecked;
            if (!isChecked)
                t_btnDeleteGroup.Enabled = false;
            else
            {
                if (selectedNode != null)
                    t_btnDeleteGroup.Enabled = selectedNode.Level == 0 ? true : false;
            }
        }

        /// <summary>
        /// 选中节点
        /// </summary>      
        private void t_ucShowTree_AfterSelectedNode(object sender, TreeViewEventArgs e)
        {
            // In group mode a Level 0 node is a group. Example: grouping on and a Level 0 node
            // selected gives isEnabled true, so the group buttons are on and the item buttons off.
            // With grouping off, every node enables the item buttons.
            bool isEnabled = false;
            if (t_ucShowTree.IsGroup)
                isEnabled = e.Node.Level == 0 ? true : false;

            t_btnModifyGroup.Enabled = isEnabled;
            t_btnDeleteGroup.Enabled = isEnabled;

            t_btnModifyItem.Enabled = !isEnabled;
            t_btnDeleteItem.Enabled = !isEnabled;
        }

        /// <summary>
        /// 删除节点
        /// </summary>
        private void t_btnDeleteItem_Click(object sender, EventArgs e)
        {
            // Any answer other than Yes cancels the delete.
            DialogResult result = UMessageBox.Ask(ResourcesEx.H_040);
            if (result != DialogResult.Yes) return;
            try
            {
                t_ucShowTree.DeleteItem();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 修改节点
        /// </summary>
        private void t_btnModifyItem_Click(object sender, EventArgs e)
        {
            // Returns silently when nothing is selected or the node's Tag is not an MPageItem.
            if (t_ucShowTree.BindTree.SelectedNode == null) return;
            MPageItem item = t_ucShowTree.BindTree.SelectedNode.Tag as MPageItem;
            if (item == null) return;

            try
            {
                AddPageItemForm pageForm = new AddPageItemForm();
                // Edits the existing item with type 0, while new items from the drop-down pass the
                // types 1 to 4.
                pageForm.BindSource(item, 0);
                if (pageForm.ShowDialog() != DialogResult.OK)
                    return;
                // Both Tag and Text are replaced, so the data and the caption stay in step with
                // the edited result.
                t_ucShowTree.BindTree.SelectedNode.Tag = pageForm.Result;
                t_ucShowTree.BindTree.SelectedNode.Text = pageForm.Result.Title;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 加载事件
        /// </summary>
        private void AddCustomItemForm_Load(object sender, EventArgs e)
        {
            try
            {
                // If the delegate was never set, Invoke throws; the catch shows the error and the
                // list stays empty.
                List<MPageItem> items = OnLoadDefaultPageItem.Invoke();
                foreach (MPageItem item in items)
                {
                    // Each entry keeps its MPageItem in Tag, so the add handlers can recover it
                    // from the selection.
                    UListBoxItem referItem = new UListBoxItem(item.Title, item.Image);
                    referItem.Tag = item;
                    t_lbDefault.Items.Add(referItem);
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 添加节点
        /// </summary>
        private void t_btnAdd_Click(object sender, EventArgs e)
        {
            // Unlike the double-click path, the button warns and moves focus back to the list when
            // nothing is selected.
            if(t_lbDefault.SelectedItem==null)
            {
                UMessageBox.Waring(ResourcesEx.H_042);
                t_lbDefault.Focus();
                return;
            }

            try
            {
                // This assumes the list holds only UListBoxItem entries whose Tag is an MPageItem,
                // as the load handler adds them.
                UListBoxItem selectedListItem = t_lbDefault.SelectedItem as UListBoxItem;
                MPageItem pageItem = selectedListItem.Tag as MPageItem;
                t_ucShowTree.AddItem(pageItem);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 双击添加
        /// </summary>        
        private void t_lbDefault_DoubleClick(object sender, EventArgs e)
        {
            // A double-click with no selection is ignored without a message.
            if (t_lbDefault.SelectedItem == null) return;
            try
            {
                UListBoxItem selectedListItem = t_lbDefault.SelectedItem as UListBoxItem;
                MPageItem pageItem = selectedListItem.Tag as MPageItem;
                t_ucShowTree.AddItem(pageItem);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 添加其他菜单
        /// </summary>        
        private void t_tsmAddOtherPageItem(object sender, EventArgs e)
        {
            try
            {
                ToolStripDropDownItem toolItem = sender as ToolStripDropDownItem;
                // The designer sets the menu Tags to "1" through "4". A null model is passed, so
                // AddPageItemForm starts a new item of that type.
                int itemType = int.Parse(toolItem.Tag.ToString());
                AddPageItemForm pageForm = new AddPageItemForm();
                pageForm.BindSource(null, itemType);
                if (pageForm.ShowDialog() != DialogResult.OK)
                    return;
                t_ucShowTree.AddItem(pageForm.Result);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 显示下拉菜单
        /// </summary>       
        private void t_btnDropDown_Click(object sender, EventArgs e)
        {
            // Opens the menu just below the arrow button, offset by the button's height.
            this.t_cmsAddOther.Show(t_btnDropDown, 0, t_btnDropDown.Height);
        }
    }
}
