using System.ComponentModel;
using System.Windows.Forms;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using BRIRITOR.CysaRel.Forms.Properties;

namespace BRIRITOR.CysaRel.Forms
{
    partial class SwitchBaseForm
    {
        #region 控件

        /// <summary>
        /// 开关列表
        /// </summary>
        private UListView t_ltw_Switch;

        /// <summary>
        /// 开关编号
        /// </summary>
        private ColumnHeader t_col_SwitchID;

        /// <summary>
        /// 开关名称
        /// </summary>
        private ColumnHeader t_col_SwitchRemark;

        /// <summary>
        /// 开关标签
        /// </summary>
        private UTabControl t_tab_Switch;

        /// <summary>
        /// 开关设定
        /// </summary>
        private TabPage t_tap_Switch;

        /// <summary>
        /// 应用
        /// </summary>
        private UButton t_btn_Apply;

        /// <summary>
        /// 确认
        /// </summary>
        private UButton t_btn_OK;

        /// <summary>
        /// 取消
        /// </summary>
        private UButton t_btn_Cancel;

        /// <summary>
        /// 标准设置
        /// </summary>
        private UButton t_btn_Default;

        /// <summary>
        /// 指定区域
        /// </summary>
        private UCheckBox t_chk_LocalRegion;

        /// <summary>
        /// 查询
        /// </summary>
        private Search.UecListSearch t_uec_Search;

        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.t_ltw_Switch = new UListView(this.components);
            this.t_col_SwitchID = new ColumnHeader();
            this.t_col_SwitchRemark = new ColumnHeader();
            this.t_tab_Switch = new UTabControl(this.components);
            this.t_tap_Switch = new TabPage();
            this.t_btn_Apply = new UButton(this.components);
            this.t_btn_OK = new UButton(this.components);
            this.t_btn_Cancel = new UButton(this.components);
            this.t_btn_Default = new UButton(this.components);
            this.t_chk_LocalRegion = new UCheckBox(this.components);
            this.t_uec_Search = new Search.UecListSearch();
            this.t_tab_Switch.SuspendLayout();
            this.t_tap_Switch.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_ltw_Switch
            // 
            this.t_ltw_Switch.CheckBoxes = true;
            this.t_ltw_Switch.Columns.AddRange(
                new[] {
                    this.t_col_SwitchID,
                    this.t_col_SwitchRemark});
            this.t_ltw_Switch.Dock = DockStyle.Fill;
            this.t_ltw_Switch.FullRowSelect = true;
            this.t_ltw_Switch.Location = new System.Drawing.Point(3, 3);
            this.t_ltw_Switch.Name = "t_ltw_Switch";
            this.t_ltw_Switch.OwnerDraw = true;
            this.t_ltw_Switch.Size = new System.Drawing.Size(687, 424);
            this.t_ltw_Switch.TabIndex = 0;
            this.t_ltw_Switch.UseCompatibleStateImageBehavior = false;
            this.t_ltw_Switch.View = View.Details;
            this.t_ltw_Switch.ItemChecked += new ItemCheckedEventHandler(this.t_ltw_Switch_ItemChecked);
            // 
            // t_col_SwitchID
            // 
            this.t_col_SwitchID.Text = "开关编号";
            this.t_col_SwitchID.Width = 82;
            // 
            // t_col_SwitchRemark
            // 
            this.t_col_SwitchRemark.Text = "开关名称";
            this.t_col_SwitchRemark.Width = 584;
            // 
            // t_tab_Switch
            // 
            this.t_tab_Switch.Anchor =
                ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) 
                | AnchorStyles.Right)));
            this.t_tab_Switch.Controls.Add(this.t_tap_Switch);
            this.t_tab_Switch.Location = new System.Drawing.Point(12, 46);
            this.t_tab_Switch.Name = "t_tab_Switch";
            this.t_tab_Switch.SelectedIndex = 0;
            this.t_tab_Switch.Size = new System.Drawing.Size(701, 460);
            this.t_tab_Switch.TabIndex = 1;
            // 
            // t_tap_Switch
            // 
            this.t_tap_Switch.BackColor = System.Drawing.SystemColors.Control;
            this.t_tap_Switch.Controls.Add(this.t_ltw_Switch);
            this.t_tap_Switch.Location = new System.Drawing.Point(4, 26);
            this.t_tap_Switch.Name = "t_tap_Switch";
            this.t_tap_Switch.Padding = new Padding(3);
            this.t_tap_Switch.Size = new System.Drawing.Size(693, 430);
            this.t_tap_Switch.TabIndex = 1;
            this.t_tap_Switch.Text = Resources.H_2010;
            // 
            // t_btn_Apply
            // 
            this.t_btn_Apply.Anchor =
                ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.t_btn_Apply.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Apply.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Apply.Location = new System.Drawing.Point(505,512);
            this.t_btn_Apply.Name = "t_btn_Apply";
            this.t_btn_Apply.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Apply.TabIndex = 2;
            this.t_btn_Apply.Text = "应用(&A)";
            this.t_btn_Apply.UseVisualStyleBackColor = false;
            this.t_btn_Apply.Click += new System.EventHandler(this.t_btn_Apply_Click);
            // 
            // t_btn_OK
            // 
            this.t_btn_OK.Anchor =
                ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.t_btn_OK.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_OK.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_OK.Location = new System.Drawing.Point(576, 512);
            this.t_btn_OK.Name = "t_btn_OK";
            this.t_btn_OK.Size = new System.Drawing.Size(65, 23);
            this.t_btn_OK.TabIndex = 3;
            this.t_btn_OK.Text = "确认(&O)";
            this.t_btn_OK.UseVisualStyleBackColor = false;
            this.t_btn_OK.Click += new System.EventHandler(this.t_btn_OK_Click);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.Anchor =
                ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.DialogResult = DialogResult.Cancel;
            this.t_btn_Cancel.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Cancel.Location = new System.Drawing.Point(647, 512);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Cancel.TabIndex = 4;
            this.t_btn_Cancel.Text = "取消(&T)";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // t_btn_Default
            // 
            this.t_btn_Default.Anchor =
                ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.t_btn_Default.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Default.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Default.Location = new System.Drawing.Point(414, 512);
            this.t_btn_Default.Name = "t_btn_Default";
            this.t_btn_Default.Size = new System.Drawing.Size(85, 23);
            this.t_btn_Default.TabIndex = 5;
            this.t_btn_Default.Text = "恢复出厂(&D)";
            this.t_btn_Default.UseVisualStyleBackColor = false;
            this.t_btn_Default.Click += new System.EventHandler(this.t_btn_Default_Click);
            // 
            // t_chk_LocalRegion
            // 
            this.t_chk_LocalRegion.AutoSize = true;
            this.t_chk_LocalRegion.BackColor = System.Drawing.Color.Transparent;
            this.t_chk_LocalRegion.Checked = true;
            this.t_chk_LocalRegion.CheckState = CheckState.Checked;
            this.t_chk_LocalRegion.Location = new System.Drawing.Point(12, 512);
            this.t_chk_LocalRegion.Name = "t_chk_LocalRegion";
            this.t_chk_LocalRegion.ReadOnlyColor = ReadOnlyColors.Unchanged;
            this.t_chk_LocalRegion.Size = new System.Drawing.Size(144, 16);
            this.t_chk_LocalRegion.TabIndex = 6;
            this.t_chk_LocalRegion.Text = "指定区域以下本地开关";
            this.t_chk_LocalRegion.UseVisualStyleBackColor = false;
            this.t_chk_LocalRegion.CheckedChanged += new System.EventHandler(this.t_chk_LocalRegion_CheckedChanged);
            // 
            // t_uec_Search
            // 
            this.t_uec_Search.Location = new System.Drawing.Point(414, 46);
            this.t_uec_Search.Name = "t_uec_Search";
            this.t_uec_Search.Size = new System.Drawing.Size(298, 21);
            this.t_uec_Search.TabIndex = 1;
            // 
            // SwitchBaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.t_btn_Cancel;
            this.ClientSize = new System.Drawing.Size(725, 548);
            this.Controls.Add(this.t_uec_Search);
            this.Controls.Add(this.t_chk_LocalRegion);
            this.Controls.Add(this.t_btn_Default);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_OK);
            this.Controls.Add(this.t_btn_Apply);
            this.Controls.Add(this.t_tab_Switch);
            this.Name = "SwitchBaseForm";
            this.Text = "单据开关设定";
            this.FormClosing += new FormClosingEventHandler(this.SwitchBaseForm_FormClosing);
            this.Load += new System.EventHandler(this.SwitchBaseForm_Load);
            this.t_tab_Switch.ResumeLayout(false);
            this.t_tap_Switch.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion            
    }
}
