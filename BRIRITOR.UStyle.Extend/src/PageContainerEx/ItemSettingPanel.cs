/*
 * Lets the user arrange page items in a tree, either grouped under top-level group nodes or as a
 * flat list, with a check box switching between the two. BindData stores the source in
 * m_BindSource and fills the tree. The move, add, delete, rename and modify methods then edit the
 * tree in place, and each node carries its model in Tag. GetPageSource builds a new MPageSource
 * from the tree's current order and appends any bound items that are no longer in the tree.
 * BindData must run before the check box is toggled or GetPageSource is called, since both read
 * m_BindSource.
 */
namespace BRIRITOR.UStyle.PageContainerEx
{
    using BRIRITOR.Common.IO;
    using BRIRITOR.UStyle;
    using BRIRITOR.UStyle.Model;
    using BRIRITOR.UStyle.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    internal class ItemSettingPanel : UUserControl
    {
        /// <summary>
        /// Holds the source given to BindData. It is the baseline for rebuilding the tree on toggle
        /// and for restoring missing items in AddNoShowPageItems.
        /// </summary>
        private MPageSource m_BindSource;
        private bool m_AllowGroup;
        private IContainer components;
        private UCheckBox t_ckbGroup;
        private UGroupBox t_gbShow;
        private UTreeView t_tvShow;

        /// <summary>
        /// Raised after any tree selection, with the tree as sender.
        /// </summary>
        public event TreeViewEventHandler AfterSelectedNode;

        /// <summary>
        /// Raised with the new checked state and the node that was selected before the tree is
        /// cleared.
        /// </summary>
        public event CheckBoxChangedEventHandle AfterCheckBoxChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void t_ckbGroup_CheckedChanged(object sender, EventArgs e)
        {
            // Runs only when the box has focus, so assigning Checked from code, as BindData does,
            // does not rebuild the tree a second time.
            if (this.t_ckbGroup.Focused)
            {
                try
                {
                    if (this.AfterCheckBoxChanged != null)
                    {
                        this.AfterCheckBoxChanged(this.t_ckbGroup.Checked, this.t_tvShow.SelectedNode);
                    }
                    // The rebuild starts again from m_BindSource, so reordering, additions and
                    // deletions made in the tree since binding are lost.
                    this.t_tvShow.Nodes.Clear();
                    if (this.t_ckbGroup.Checked)
                    {
                        this.BindShowTreeByGroup(this.m_BindSource);
                    }
                    else
                    {
                        this.BindShowTreeByNoGroup(this.m_BindSource);
                    }
                }
                catch (Exception exception)
                {
                    // Shows failures to the user instead of letting them escape the event handler.
                    UMessageBox.Exception(exception);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void t_tvShow_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (this.AfterSelectedNode != null)
            {
                this.AfterSelectedNode(sender, e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TreeNodeMoveUp()
        {
            // Swaps the selected node with its previous sibling at the same level. For example, a
            // node at index 2 is removed and reinserted at 1.
            if (this.t_tvShow.SelectedNode != null)
            {
                TreeNode node = this.t_tvShow.SelectedNode;
                int index = node.Index;
                // The first sibling cannot move up.
                if (index <= 0)
                {
                    return;
                }
                // Top-level nodes have no Parent, so the tree's root collection is used for them.
                TreeNodeCollection nodes = (node.Level == 0) ? this.t_tvShow.Nodes : node.Parent.Nodes;
                nodes.Remove(node);
                nodes.Insert(index - 1, node);
                // Reselects the moved node and focuses the tree so the highlight follows it.
                this.t_tvShow.SelectedNode = node;
                this.t_tvShow.Focus();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TreeNodeMoveDown()
        {
            if (this.t_tvShow.SelectedNode != null)
            {
                TreeNode node = this.t_tvShow.SelectedNode;
                int index = node.Index;
                TreeNodeCollection nodes = (node.Level == 0) ? this.t_tvShow.Nodes : node.Parent.Nodes;
                // The last sibling cannot move down; with 3 siblings, index 2 returns here.
                if (index >= nodes.Count - 1)
                {
                    return;
                }
                nodes.Remove(node);
                nodes.Insert(index + 1, node);
                this.t_tvShow.SelectedNode = node;
                this.t_tvShow.Focus();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddGroup()
        {
            AddPageGroupForm form = new AddPageGroupForm();
            form.ShowDialog();
            // A new group is appended after all existing root nodes.
            if (form.DialogResult == DialogResult.OK)
            {
                TreeNode node = this.CreateGroupNode(form.GroupInfo, this.t_tvShow);
                this.t_tvShow.Nodes.Add(node);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddItem(MPageItem model)
        {
            if (model != null)
            {
                // In grouped mode the selected node decides which group receives the item, so a
                // warning is shown when nothing is selected.
                if (this.t_ckbGroup.Checked)
                {
                    if (this.t_tvShow.SelectedNode == null)
                    {
                        UMessageBox.Waring(ResourcesEx.H_041, DialogSizes.Standard);
                    }
                    else
                    {
                        this.AddGroupItem(model);
                    }
                }
                else
                {
                    // In flat mode an item already present, matched by ItemName, is selected
                    // rather than added twice.
                    TreeNode node = this.FindNode(model, this.t_tvShow.Nodes);
                    if (node == null)
                    {
                        node = this.CreateItemNode(model, ObfuscatorStrings.StringTable.Get(14804));
                        this.t_tvShow.Nodes.Add(node);
                    }
                    else
                    {
                        this.t_tvShow.SelectedNode = node;
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddGroupItem(MPageItem myItem)
        {
            // Searches each group's children for the same ItemName, so an item already placed in
            // any group is selected instead of being duplicated.
            TreeNode item = null;
            for (int i = 0; i < this.t_tvShow.Nodes.Count; i++)
            {
                TreeNode foundNode = this.FindNode(myItem, this.t_tvShow.Nodes[i].Nodes);
                if (foundNode != null)
                {
                    item = foundNode;
                    break;
                }
            }
            if (item == null)
            {
                item = this.CreateItemNode(myItem, ObfuscatorStrings.StringTable.Get(14804));
                // Level 0 means a group is selected. Otherwise an item is selected, and the new
                // item joins that item's parent group.
                if (this.t_tvShow.SelectedNode.Level == 0)
                {
                    this.t_tvShow.SelectedNode.Nodes.Add(item);
                }
                else
                {
                    this.t_tvShow.SelectedNode.Parent.Nodes.Add(item);
                }
            }
            this.t_tvShow.SelectedNode = item;
            this.t_tvShow.Focus();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BindData(MPageSource model)
        {
            // The tree is not cleared here; the bind methods only append nodes.
            this.m_BindSource = model;
            this.t_ckbGroup.Checked = model.IsGroup;
            if (model.IsGroup)
            {
                this.BindShowTreeByGroup(model);
            }
            else
            {
                this.BindShowTreeByNoGroup(model);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BindShowTreeByGroup(MPageSource model)
        {
            // Remembers the group whose GroupId equals this.GroupId so it can be selected after
            // binding.
            TreeNode selectedNode = null;
            bool noneVisible = true;
            foreach (MPageGroup group in model.GroupCollection)
            {
                TreeNode groupNode = this.CreateGroupNode(group, this.t_tvShow);
                foreach (MPageItem item in group.Items)
                {
                    // Hidden items are skipped, and groups left without children are not added to
                    // the tree.
                    if (!item.IsVisible)
                    {
                        continue;
                    }
                    TreeNode itemNode = this.CreateItemNode(item, ObfuscatorStrings.StringTable.Get(14804));
                    groupNode.Nodes.Add(itemNode);
                }
                if (groupNode.Nodes.Count > 0)
                {
                    noneVisible = false;
                    this.t_tvShow.Nodes.Add(groupNode);
                }
                if (group.GroupId == this.GroupId)
                {
                    selectedNode = groupNode;
                }
            }
            this.t_tvShow.ExpandAll();
            // If no group had a visible item, the default group is added empty and selected. This
            // gives AddItem a target in grouped mode.
            if (noneVisible)
            {
                selectedNode = this.CreateGroupNode(model.DefaultGroup, this.t_tvShow);
                this.t_tvShow.Nodes.Add(selectedNode);
            }
            if (selectedNode != null)
            {
                this.t_tvShow.SelectedNode = selectedNode;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BindShowTreeByNoGroup(MPageSource model)
        {
            foreach (MPageGroup group in model.GroupCollection)
            {
                // Sorts each group's items in descending order by the property the comparer is
                // given. The flat list then follows group order, with each group's visible items
                // in that sorted order.
                ObjectComparer<MPageItem> comparer = new ObjectComparer<MPageItem>(typeof(MPageItem), ObfuscatorStrings.StringTable.Get(14816), Direction.DESC);
                group.Items.Sort(comparer);
                foreach (MPageItem item in group.Items)
                {
                    if (item.IsVisible)
                    {
                        TreeNode node = this.CreateItemNode(item, ObfuscatorStrings.StringTable.Get(14804));
                        this.t_tvShow.Nodes.Add(node);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private TreeNode CreateGroupNode(MPageGroup myGroup, TreeView bindTree)
        {
            TreeNode node = new TreeNode();
            // The node name joins the tree name, a separator string and the title. Tag holds the
            // group, which CreateSourceByGroup and ModifyGroup read back.
            node.Name = bindTree.Name + ObfuscatorStrings.StringTable.Get(14518) + myGroup.Title;
            node.Text = myGroup.Title;
            node.Tag = myGroup;
            return node;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private TreeNode CreateItemNode(MPageItem model, string prefix = "Show")
        {
            // Marks the model visible, so every item placed in the tree counts as shown.
            model.IsVisible = true;
            TreeNode node = new TreeNode();
            node.Name = ObfuscatorStrings.StringTable.Get(14530) + prefix + model.ItemName;
            node.Text = model.Title;
            // FindNode, ReNameItem and the CreateSource methods read the item back from Tag.
            node.Tag = model;
            return node;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteGroup()
        {
            if (this.t_tvShow.SelectedNode != null)
            {
                // Removes only after a Yes answer. When a group is removed, its items leave the
                // tree with it and later reach GetPageSource only through AddNoShowPageItems.
                DialogResult result = UMessageBox.Ask(ResourcesEx.H_038, DialogSizes.Standard);
                if (result == DialogResult.Yes)
                {
                    this.t_tvShow.Nodes.Remove(this.t_tvShow.SelectedNode);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteItem()
        {
            if (this.t_tvShow.SelectedNode != null)
            {
                // In grouped mode items sit under a group, so removal goes through the parent's
                // collection. In flat mode they sit at the root.
                if (this.t_ckbGroup.Checked)
                {
                    this.t_tvShow.SelectedNode.Parent.Nodes.Remove(this.t_tvShow.SelectedNode);
                }
                else
                {
                    this.t_tvShow.Nodes.Remove(this.t_tvShow.SelectedNode);
                }
                this.t_tvShow.Focus();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReNameItem()
        {
            if (this.t_tvShow.SelectedNode != null)
            {
                // Only item nodes are renamed; group nodes carry an MPageGroup, which the as-cast
                // turns into null.
                MPageItem tag = this.t_tvShow.SelectedNode.Tag as MPageItem;
                if (tag != null)
                {
                    AddPageItemForm form = new AddPageItemForm();
                    form.BindSource(tag);
                    DialogResult result = form.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        // Only the node text is updated here from the form's result.
                        this.t_tvShow.SelectedNode.Text = form.Result.Title;
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private TreeNode FindNode(MPageItem model, TreeNodeCollection myCollection)
        {
            // Compares ItemName within the given collection only, not its descendants, and returns
            // the first match or null.
            TreeNode found = null;
            foreach (TreeNode node in myCollection)
            {
                MPageItem tag = node.Tag as MPageItem;
                if (tag.ItemName == model.ItemName)
                {
                    found = node;
                    break;
                }
            }
            return found;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MPageSource GetPageSource()
        {
            MPageSource source = null;
            // The check box state at save time, not the bound source's IsGroup, decides the shape
            // of the result.
            if (this.t_ckbGroup.Checked)
            {
                source = this.CreateSourceByGroup();
            }
            else
            {
                source = this.CreateSourceByNoGroup();
            }
            return source;
        }

        /// <summary>
        /// Places the group box, which holds the tree filling it, and the check box anchored
        /// top-right. It also wires the check-box and selection handlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            t_ckbGroup = new BRIRITOR.UStyle.UCheckBox(this.components);
            t_gbShow = new BRIRITOR.UStyle.UGroupBox(this.components);
            t_tvShow = new BRIRITOR.UStyle.UTreeView(this.components);
            t_gbShow.SuspendLayout();
            base.SuspendLayout();
            t_ckbGroup.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            t_ckbGroup.AutoSize = true;
            t_ckbGroup.BackColor = Color.Transparent;
            t_ckbGroup.Location = new Point(0x123, -1);
            t_ckbGroup.Name = ObfuscatorStrings.StringTable.Get(14830);
            t_ckbGroup.ReadOnlyColor = ReadOnlyColors.Standard;
            t_ckbGroup.Size = new Size(0x48, 0x10);
            t_ckbGroup.TabIndex = 0x10;
            t_ckbGroup.Text = ObfuscatorStrings.StringTable.Get(14854);
            t_ckbGroup.UseVisualStyleBackColor = false;
            this.t_ckbGroup.CheckedChanged += new EventHandler(this.t_ckbGroup_CheckedChanged);
            t_gbShow.BackColor = Color.Transparent;
            t_gbShow.CaptionTextFont = new Font(ObfuscatorStrings.StringTable.Get(910), 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            t_gbShow.Controls.Add(this.t_tvShow);
            t_gbShow.Dock = DockStyle.Fill;
            t_gbShow.DrawType = UGroupBoxDrawTypes.LineBorder;
            t_gbShow.Location = new Point(0, 0);
            t_gbShow.Name = ObfuscatorStrings.StringTable.Get(14866);
            t_gbShow.Size = new Size(0x170, 0x18c);
            t_gbShow.TabIndex = 0x11;
            t_gbShow.TabStop = false;
            t_gbShow.Text = ObfuscatorStrings.StringTable.Get(14886);
            t_tvShow.BackColor = Color.White;
            t_tvShow.Dock = DockStyle.Fill;
            t_tvShow.ItemHeight = 0x12;
            t_tvShow.Location = new Point(3, 0x11);
            t_tvShow.Name = ObfuscatorStrings.StringTable.Get(14900);
            t_tvShow.Size = new Size(0x16a, 0x178);
            t_tvShow.TabIndex = 4;
            this.t_tvShow.AfterSelect += new TreeViewEventHandler(this.t_tvShow_AfterSelect);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.t_ckbGroup);
            base.Controls.Add(this.t_gbShow);
            base.Name = ObfuscatorStrings.StringTable.Get(14920);
            base.Size = new Size(0x170, 0x18c);
            t_gbShow.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemSettingPanel()
        {
            this.components = null;
            this.InitializeComponent();
            // Makes the grouping check box visible by default.
            this.AllowGroup = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private MPageSource CreateSourceByGroup()
        {
            MPageGroup group;
            int i;
            // The new source keeps the bound source's id and default group id, and its groups are
            // rebuilt in tree order with Index set to root position.
            MPageSource source = new MPageSource(this.m_BindSource.SourceId, this.m_BindSource.DefaultGroup.GroupId);
            source.IsGroup = true;
            for (i = 0; i < this.t_tvShow.Nodes.Count; i++)
            {
                MPageGroup tag = this.t_tvShow.Nodes[i].Tag as MPageGroup;
                // The group is copied from the node's tag, but items are the same objects held in
                // node tags, so their Index is overwritten with their position under the group.
                group = new MPageGroup(tag.GroupId, tag.Title, tag.Describle);
                group.Index = i;
                for (int j = 0; j < this.t_tvShow.Nodes[i].Nodes.Count; j++)
                {
                    MPageItem item = this.t_tvShow.Nodes[i].Nodes[j].Tag as MPageItem;
                    item.Index = j;
                    group.Add(item);
                }
                source.Add(group);
            }
            this.AddNoShowPageItems(source);
            return source;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private MPageSource CreateSourceByNoGroup()
        {
            MPageItem item;
            int i;
            MPageSource source = new MPageSource(this.m_BindSource.SourceId, this.m_BindSource.DefaultGroup.GroupId);
            source.IsGroup = false;
            for (i = 0; i < this.t_tvShow.Nodes.Count; i++)
            {
                item = this.t_tvShow.Nodes[i].Tag as MPageItem;
                // Index is the item's position in the flat list; the third root node gets 2.
                item.Index = i;
                source.Add(item);
            }
            this.AddNoShowPageItems(source);
            return source;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddNoShowPageItems(MPageSource mySource)
        {
            // Bound items are compared with the new source's items by ItemName. For example, if
            // the bound source has A, B and C and the tree holds A and C, then B is appended,
            // rebuilt through Add from its bound fields with false as the fifth argument.
            List<MPageItem> newItems = mySource.GetPageItems();
            List<MPageItem> boundItems = this.m_BindSource.GetPageItems();
            foreach (MPageItem boundItem in boundItems)
            {
                bool found = false;
                foreach (MPageItem newItem in newItems)
                {
                    if (boundItem.ItemName == newItem.ItemName)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    mySource.Add(boundItem.ItemName, boundItem.Title, boundItem.Hint, boundItem.Image, false, boundItem.State, boundItem.IsAsyncClick);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ModifyGroup()
        {
            if (this.t_tvShow.SelectedNode != null)
            {
                // Only top-level nodes, which are groups, can be modified.
                if (this.t_tvShow.SelectedNode.Level == 0)
                {
                    AddPageGroupForm form = new AddPageGroupForm();
                    form.BindInfo(this.t_tvShow.SelectedNode.Tag as MPageGroup);
                    form.ShowDialog();
                    if (form.DialogResult == DialogResult.OK)
                    {
                        // The tag is replaced by the form's GroupInfo object, so
                        // CreateSourceByGroup reads the edited group.
                        this.t_tvShow.SelectedNode.Tag = form.GroupInfo;
                        this.t_tvShow.SelectedNode.Text = form.GroupInfo.Title;
                    }
                }
            }
        }

        /// <summary>
        /// Reflects the check box, not the bound source's IsGroup.
        /// </summary>
        public bool IsGroup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.t_ckbGroup.Checked;
            }
        }

        /// <summary>
        /// Compared against each group's GroupId in BindShowTreeByGroup to choose the initial
        /// selection.
        /// </summary>
        public string GroupId { get; set; }

        public TreeView BindTree
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.t_tvShow;
            }
        }

        /// <summary>
        /// Only shows or hides the toggle; Checked is left as BindData set it, so the bound mode
        /// stays in effect.
        /// </summary>
        public bool AllowGroup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_AllowGroup;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_AllowGroup = value;
                this.t_ckbGroup.Visible = value;
            }
        }
    }
}
