using System;
using System.Collections.Generic;
using BRIRITOR.UStyle.Model;
using System.Windows.Forms;
using BRIRITOR.UStyle.ControlEx;
using System.Drawing;
using BRIRITOR.UStyle.Properties;

namespace BRIRITOR.UStyle.PageContainerEx
{
    partial class AddCustomItemForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_btnModifyGroup = new UButton(this.components);
            this.t_btnDeleteGroup = new UButton(this.components);
            this.t_btnAddGroup = new UButton(this.components);
            this.t_btnMoveDown = new UButton(this.components);
            this.t_btnMoveUp = new UButton(this.components);
            this.t_btnCancel = new UButton(this.components);
            this.t_btnEnter = new UButton(this.components);
            this.t_btnDeleteItem = new UButton(this.components);
            this.t_btnModifyItem = new UButton(this.components);
            this.t_ucShowTree = new BRIRITOR.UStyle.PageContainerEx.ItemSettingPanel();
            this.t_gbDefault = new UGroupBox(this.components);
            this.t_lbDefault = new UListBox(this.components);
            this.t_btnAdd = new UButton(this.components);
            this.t_btnDropDown = new UButton(this.components);
            this.t_cmsAddOther = new ContextMenuStrip(this.components);
            this.t_tsmAddProgram = new System.Windows.Forms.ToolStripMenuItem();
            this.t_tsmAddSite = new System.Windows.Forms.ToolStripMenuItem();
            this.t_tsmAddWord = new System.Windows.Forms.ToolStripMenuItem();
            this.t_tsmAddDirectory = new System.Windows.Forms.ToolStripMenuItem();
            this.t_gbDefault.SuspendLayout();
            this.t_cmsAddOther.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_btnModifyGroup
            // 
            this.t_btnModifyGroup.BackColor = System.Drawing.Color.Transparent;
            this.t_btnModifyGroup.Enabled = false;
            this.t_btnModifyGroup.Location = new System.Drawing.Point(261, 354);
            this.t_btnModifyGroup.Name = "t_btnModifyGroup";
            this.t_btnModifyGroup.Size = new System.Drawing.Size(64, 23);
            this.t_btnModifyGroup.TabIndex = 18;
            this.t_btnModifyGroup.Text = "修改分组";
            this.t_btnModifyGroup.UseVisualStyleBackColor = false;
            this.t_btnModifyGroup.Click += new System.EventHandler(this.t_btnModifyGroup_Click);
            // 
            // t_btnDeleteGroup
            // 
            this.t_btnDeleteGroup.BackColor = System.Drawing.Color.Transparent;
            this.t_btnDeleteGroup.Enabled = false;
            this.t_btnDeleteGroup.Location = new System.Drawing.Point(261, 380);
            this.t_btnDeleteGroup.Name = "t_btnDeleteGroup";
            this.t_btnDeleteGroup.Size = new System.Drawing.Size(64, 23);
            this.t_btnDeleteGroup.TabIndex = 17;
            this.t_btnDeleteGroup.Text = "删除分组";
            this.t_btnDeleteGroup.UseVisualStyleBackColor = false;
            this.t_btnDeleteGroup.Click += new System.EventHandler(this.t_btnDeleteGroup_Click);
            // 
            // t_btnAddGroup
            // 
            this.t_btnAddGroup.BackColor = System.Drawing.Color.Transparent;
            this.t_btnAddGroup.Location = new System.Drawing.Point(261, 325);
            this.t_btnAddGroup.Name = "t_btnAddGroup";
            this.t_btnAddGroup.Size = new System.Drawing.Size(64, 23);
            this.t_btnAddGroup.TabIndex = 16;
            this.t_btnAddGroup.Text = "添加分组";
            this.t_btnAddGroup.UseVisualStyleBackColor = false;
            this.t_btnAddGroup.Click += new System.EventHandler(this.t_btnAddGroup_Click);
            // 
            // t_btnMoveDown
            // 
            this.t_btnMoveDown.BackColor = System.Drawing.Color.Transparent;
            this.t_btnMoveDown.Location = new System.Drawing.Point(261, 94);
            this.t_btnMoveDown.Name = "t_btnMoveDown";
            this.t_btnMoveDown.Size = new System.Drawing.Size(64, 23);
            this.t_btnMoveDown.TabIndex = 15;
            this.t_btnMoveDown.Text = "下移＼￬";
            this.t_btnMoveDown.UseVisualStyleBackColor = false;
            this.t_btnMoveDown.Click += new System.EventHandler(this.t_btnMoveDown_Click);
            // 
            // t_btnMoveUp
            // 
            this.t_btnMoveUp.BackColor = System.Drawing.Color.Transparent;
            this.t_btnMoveUp.Location = new System.Drawing.Point(261, 65);
            this.t_btnMoveUp.Name = "t_btnMoveUp";
            this.t_btnMoveUp.Size = new System.Drawing.Size(64, 23);
            this.t_btnMoveUp.TabIndex = 14;
            this.t_btnMoveUp.Text = "上移／▲";
            this.t_btnMoveUp.UseVisualStyleBackColor = false;
            this.t_btnMoveUp.Click += new System.EventHandler(this.t_btnMoveUp_Click);
            // 
            // t_btnCancel
            // 
            this.t_btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btnCancel.Location = new System.Drawing.Point(502, 413);
            this.t_btnCancel.Name = "t_btnCancel";
            this.t_btnCancel.Size = new System.Drawing.Size(65, 23);
            this.t_btnCancel.TabIndex = 20;
            this.t_btnCancel.Text = "取消";
            this.t_btnCancel.UseVisualStyleBackColor = false;
            this.t_btnCancel.Click += new System.EventHandler(this.t_btnCancel_Click);
            // 
            // t_btnEnter
            // 
            this.t_btnEnter.BackColor = System.Drawing.Color.Transparent;
            this.t_btnEnter.Location = new System.Drawing.Point(430, 413);
            this.t_btnEnter.Name = "t_btnEnter";
            this.t_btnEnter.Size = new System.Drawing.Size(64, 23);
            this.t_btnEnter.TabIndex = 19;
            this.t_btnEnter.Text = "确定";
            this.t_btnEnter.UseVisualStyleBackColor = false;
            this.t_btnEnter.Click += new System.EventHandler(this.t_btnEnter_Click);
            // 
            // t_btnDeleteItem
            // 
            this.t_btnDeleteItem.BackColor = System.Drawing.Color.Transparent;
            this.t_btnDeleteItem.Location = new System.Drawing.Point(261, 210);
            this.t_btnDeleteItem.Name = "t_btnDeleteItem";
            this.t_btnDeleteItem.Size = new System.Drawing.Size(64, 23);
            this.t_btnDeleteItem.TabIndex = 22;
            this.t_btnDeleteItem.Text = "删除菜单";
            this.t_btnDeleteItem.UseVisualStyleBackColor = false;
            this.t_btnDeleteItem.Click += new System.EventHandler(this.t_btnDeleteItem_Click);
            // 
            // t_btnModifyItem
            // 
            this.t_btnModifyItem.BackColor = System.Drawing.Color.Transparent;
            this.t_btnModifyItem.Location = new System.Drawing.Point(261, 181);
            this.t_btnModifyItem.Name = "t_btnModifyItem";
            this.t_btnModifyItem.Size = new System.Drawing.Size(64, 23);
            this.t_btnModifyItem.TabIndex = 23;
            this.t_btnModifyItem.Text = "修改菜单";
            this.t_btnModifyItem.UseVisualStyleBackColor = false;
            this.t_btnModifyItem.Click += new System.EventHandler(this.t_btnModifyItem_Click);
            // 
            // t_ucShowTree
            // 
            this.t_ucShowTree.AllowGroup = true;
            this.t_ucShowTree.BackColor = System.Drawing.Color.Transparent;
            this.t_ucShowTree.GroupId = null;
            this.t_ucShowTree.Location = new System.Drawing.Point(341, 48);
            this.t_ucShowTree.Name = "t_ucShowTree";
            this.t_ucShowTree.Size = new System.Drawing.Size(230, 358);
            this.t_ucShowTree.TabIndex = 0;
            this.t_ucShowTree.AfterSelectedNode += new System.Windows.Forms.TreeViewEventHandler(this.t_ucShowTree_AfterSelectedNode);
            this.t_ucShowTree.AfterCheckBoxChanged += new BRIRITOR.UStyle.CheckBoxChangedEventHandle(this.t_ucShowTree_AfterCheckBoxChanged);
            // 
            // t_gbDefault
            // 
            this.t_gbDefault.BackColor = System.Drawing.Color.Transparent;
            this.t_gbDefault.CaptionTextFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_gbDefault.Controls.Add(this.t_lbDefault);
            this.t_gbDefault.DrawType = UGroupBoxDrawTypes.None;
            this.t_gbDefault.Location = new System.Drawing.Point(12, 48);
            this.t_gbDefault.Name = "t_gbDefault";
            this.t_gbDefault.Size = new System.Drawing.Size(230, 363);
            this.t_gbDefault.TabIndex = 24;
            this.t_gbDefault.TabStop = false;
            this.t_gbDefault.Text = "默认菜单";
            // 
            // t_lbDefault
            // 
            this.t_lbDefault.Dock = System.Windows.Forms.DockStyle.Top;
            this.t_lbDefault.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.t_lbDefault.FormattingEnabled = true;
            this.t_lbDefault.ItemHeight = 24;
            this.t_lbDefault.Location = new System.Drawing.Point(3, 17);
            this.t_lbDefault.Name = "t_lbDefault";
            this.t_lbDefault.Size = new System.Drawing.Size(224, 338);
            this.t_lbDefault.TabIndex = 0;
            this.t_lbDefault.DoubleClick += new System.EventHandler(this.t_lbDefault_DoubleClick);
            // 
            // t_btnAdd
            // 
            this.t_btnAdd.BackColor = System.Drawing.Color.Transparent;
            this.t_btnAdd.Location = new System.Drawing.Point(261, 152);
            this.t_btnAdd.Name = "t_btnAdd";
            this.t_btnAdd.Size = new System.Drawing.Size(49, 23);
            this.t_btnAdd.TabIndex = 25;
            this.t_btnAdd.Text = "添加";
            this.t_btnAdd.UseVisualStyleBackColor = false;
            this.t_btnAdd.Click += new System.EventHandler(this.t_btnAdd_Click);
            // 
            // t_btnDropDown
            // 
            this.t_btnDropDown.BackColor = System.Drawing.Color.Transparent;
            this.t_btnDropDown.Font = new System.Drawing.Font("微软雅黑", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_btnDropDown.Location = new System.Drawing.Point(307, 152);
            this.t_btnDropDown.Name = "t_btnDropDown";
            this.t_btnDropDown.Size = new System.Drawing.Size(18, 23);
            this.t_btnDropDown.TabIndex = 26;
            this.t_btnDropDown.Text = "▼";
            this.t_btnDropDown.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.t_btnDropDown.UseVisualStyleBackColor = false;
            this.t_btnDropDown.Click += new System.EventHandler(this.t_btnDropDown_Click);
            // 
            // t_cmsAddOther
            // 
            this.t_cmsAddOther.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.t_tsmAddProgram,
            this.t_tsmAddSite,
            this.t_tsmAddWord,
            this.t_tsmAddDirectory});
            this.t_cmsAddOther.Name = "t_cmsAddOther";
            this.t_cmsAddOther.Size = new System.Drawing.Size(125, 92);
            // 
            // t_tsmAddProgram
            // 
            this.t_tsmAddProgram.Name = "t_tsmAddProgram";
            this.t_tsmAddProgram.Size = new System.Drawing.Size(124, 22);
            this.t_tsmAddProgram.Tag = "1";
            this.t_tsmAddProgram.Text = "添加程序";
            this.t_tsmAddProgram.Click += new System.EventHandler(this.t_tsmAddOtherPageItem);
            // 
            // t_tsmAddSite
            // 
            this.t_tsmAddSite.Name = "t_tsmAddSite";
            this.t_tsmAddSite.Size = new System.Drawing.Size(124, 22);
            this.t_tsmAddSite.Tag = "2";
            this.t_tsmAddSite.Text = "添加网址";
            this.t_tsmAddSite.Click += new System.EventHandler(this.t_tsmAddOtherPageItem);
            // 
            // t_tsmAddWord
            // 
            this.t_tsmAddWord.Name = "t_tsmAddWord";
            this.t_tsmAddWord.Size = new System.Drawing.Size(124, 22);
            this.t_tsmAddWord.Tag = "3";
            this.t_tsmAddWord.Text = "添加文档";
            this.t_tsmAddWord.Click += new System.EventHandler(this.t_tsmAddOtherPageItem);
            // 
            // t_tsmAddDirectory
            // 
            this.t_tsmAddDirectory.Name = "t_tsmAddDirectory";
            this.t_tsmAddDirectory.Size = new System.Drawing.Size(124, 22);
            this.t_tsmAddDirectory.Tag = "4";
            this.t_tsmAddDirectory.Text = "添加目录";
            this.t_tsmAddDirectory.Click += new System.EventHandler(this.t_tsmAddOtherPageItem);
            // 
            // AddCustomItemForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(583, 449);
            this.Controls.Add(this.t_btnDropDown);
            this.Controls.Add(this.t_btnAdd);
            this.Controls.Add(this.t_gbDefault);
            this.Controls.Add(this.t_btnModifyItem);
            this.Controls.Add(this.t_btnDeleteItem);
            this.Controls.Add(this.t_btnCancel);
            this.Controls.Add(this.t_btnEnter);
            this.Controls.Add(this.t_btnModifyGroup);
            this.Controls.Add(this.t_btnDeleteGroup);
            this.Controls.Add(this.t_btnAddGroup);
            this.Controls.Add(this.t_btnMoveDown);
            this.Controls.Add(this.t_btnMoveUp);
            this.Controls.Add(this.t_ucShowTree);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddCustomItemForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "个性化菜单编辑";
            this.Load += new System.EventHandler(this.AddCustomItemForm_Load);
            this.t_gbDefault.ResumeLayout(false);
            this.t_cmsAddOther.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ItemSettingPanel t_ucShowTree;
        private UButton t_btnModifyGroup;
        private UButton t_btnDeleteGroup;
        private UButton t_btnAddGroup;
        private UButton t_btnMoveDown;
        private UButton t_btnMoveUp;
        private UButton t_btnCancel;
        private UButton t_btnEnter;
        private UButton t_btnDeleteItem;
        private UButton t_btnModifyItem;
        private UGroupBox t_gbDefault;
        private UListBox t_lbDefault;
        private UButton t_btnAdd;
        private UButton t_btnDropDown;
        private System.Windows.Forms.ContextMenuStrip t_cmsAddOther;
        private System.Windows.Forms.ToolStripMenuItem t_tsmAddProgram;
        private System.Windows.Forms.ToolStripMenuItem t_tsmAddSite;
        private System.Windows.Forms.ToolStripMenuItem t_tsmAddWord;
        private System.Windows.Forms.ToolStripMenuItem t_tsmAddDirectory;
    }
}
