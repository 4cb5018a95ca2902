namespace BRIRITOR.CysaRel.Forms.BaseData
{
    partial class FrmBaseCode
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
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmBaseCode));
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup(string.Empty, System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup(string.Empty, System.Windows.Forms.HorizontalAlignment.Left);
            this.uGroupBox1 = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_tvw_Code = new BRIRITOR.UStyle.UTreeView(this.components);
            this.t_iml_Tree = new System.Windows.Forms.ImageList(this.components);
            this.t_uec_NodeSearch = new BRIRITOR.CysaRel.Forms.Search.UecTreeSearch();
            this.t_ltw_BaseCode = new BRIRITOR.UStyle.UListView(this.components);
            this.t_btn_Cancel = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Add = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Delete = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Edit = new BRIRITOR.UStyle.UButton(this.components);
            this.t_tab_Control = new BRIRITOR.UStyle.UTabControl(this.components);
            this.t_tap_Control = new System.Windows.Forms.TabPage();
            this.t_txt_NodeSearch = new BRIRITOR.UStyle.UButtonEdit(this.components);
            this.t_txt_Filter = new BRIRITOR.UStyle.UButtonEdit(this.components);
            this.t_btn_Search = new BRIRITOR.UStyle.UButton(this.components);
            this.uGroupBox1.SuspendLayout();
            this.t_tab_Control.SuspendLayout();
            this.t_tap_Control.SuspendLayout();
            this.SuspendLayout();
            // 
            // uGroupBox1
            // 
            this.uGroupBox1.CaptionTextFont = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uGroupBox1.Controls.Add(this.t_tvw_Code);
            this.uGroupBox1.Controls.Add(this.t_uec_NodeSearch);
            this.uGroupBox1.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.OnlyTitle;
            this.uGroupBox1.Location = new System.Drawing.Point(10, 46);
            this.uGroupBox1.Name = "uGroupBox1";
            this.uGroupBox1.Size = new System.Drawing.Size(232, 503);
            this.uGroupBox1.TabIndex = 3;
            this.uGroupBox1.TabStop = false;
            this.uGroupBox1.Text = string.Empty;
            // 
            // t_tvw_Code
            // 
            this.t_tvw_Code.BackColor = System.Drawing.Color.White;
            this.t_tvw_Code.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_tvw_Code.HideSelection = false;
            this.t_tvw_Code.ImageIndex = 0;
            this.t_tvw_Code.ImageList = this.t_iml_Tree;
            this.t_tvw_Code.Indent = 19;
            this.t_tvw_Code.Location = new System.Drawing.Point(3, 43);
            this.t_tvw_Code.Name = "t_tvw_Code";
            this.t_tvw_Code.SelectedImageIndex = 0;
            this.t_tvw_Code.ShowLines = false;
            this.t_tvw_Code.Size = new System.Drawing.Size(226, 457);
            this.t_tvw_Code.TabIndex = 1;
            this.t_tvw_Code.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.t_tvw_Code_AfterSelect);
            // 
            // t_iml_Tree
            // 
            this.t_iml_Tree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("t_iml_Tree.ImageStream")));
            this.t_iml_Tree.TransparentColor = System.Drawing.Color.Transparent;
            this.t_iml_Tree.Images.SetKeyName(0, string.Empty);
            this.t_iml_Tree.Images.SetKeyName(1, string.Empty);
            this.t_iml_Tree.Images.SetKeyName(2, string.Empty);
            // 
            // t_uec_NodeSearch
            // 
            this.t_uec_NodeSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.t_uec_NodeSearch.Location = new System.Drawing.Point(3, 17);
            this.t_uec_NodeSearch.Name = "t_uec_NodeSearch";
            this.t_uec_NodeSearch.Size = new System.Drawing.Size(226, 26);
            this.t_uec_NodeSearch.TabIndex = 2;
            // 
            // t_ltw_BaseCode
            // 
            this.t_ltw_BaseCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_ltw_BaseCode.FullRowSelect = true;
            listViewGroup1.Header = string.Empty;
            listViewGroup1.Name = string.Empty;
            listViewGroup2.Header = string.Empty;
            listViewGroup2.Name = string.Empty;
            this.t_ltw_BaseCode.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2});
            this.t_ltw_BaseCode.Location = new System.Drawing.Point(3, 3);
            this.t_ltw_BaseCode.Name = "t_ltw_BaseCode";
            this.t_ltw_BaseCode.OwnerDraw = true;
            this.t_ltw_BaseCode.Size = new System.Drawing.Size(580, 467);
            this.t_ltw_BaseCode.TabIndex = 0;
            this.t_ltw_BaseCode.UseCompatibleStateImageBehavior = false;
            this.t_ltw_BaseCode.View = System.Windows.Forms.View.Details;
            this.t_ltw_BaseCode.DoubleClick += new System.EventHandler(this.t_ltw_BaseCode_DoubleClick);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.t_btn_Cancel.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Cancel.Location = new System.Drawing.Point(773, 556);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Cancel.TabIndex = 10;
            this.t_btn_Cancel.Text = string.Empty;
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // t_btn_Add
            // 
            this.t_btn_Add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.t_btn_Add.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Add.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Add.Location = new System.Drawing.Point(560, 556);
            this.t_btn_Add.Name = "t_btn_Add";
            this.t_btn_Add.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Add.TabIndex = 11;
            this.t_btn_Add.Text = string.Empty;
            this.t_btn_Add.UseVisualStyleBackColor = false;
            this.t_btn_Add.Click += new System.EventHandler(this.t_btn_Add_Click);
            // 
            // t_btn_Delete
            // 
            this.t_btn_Delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.t_btn_Delete.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Delete.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Delete.Location = new System.Drawing.Point(631, 556);
            this.t_btn_Delete.Name = "t_btn_Delete";
            this.t_btn_Delete.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Delete.TabIndex = 12;
            this.t_btn_Delete.Text = string.Empty;
            this.t_btn_Delete.UseVisualStyleBackColor = false;
            this.t_btn_Delete.Click += new System.EventHandler(this.t_btn_Delete_Click);
            // 
            // t_btn_Edit
            // 
            this.t_btn_Edit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.t_btn_Edit.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Edit.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Edit.Location = new System.Drawing.Point(702, 556);
            this.t_btn_Edit.Name = "t_btn_Edit";
            this.t_btn_Edit.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Edit.TabIndex = 13;
            this.t_btn_Edit.Text = string.Empty;
            this.t_btn_Edit.UseVisualStyleBackColor = false;
            this.t_btn_Edit.Click += new System.EventHandler(this.t_btn_Edit_Click);
            // 
            // t_tab_Control
            // 
            this.t_tab_Control.Controls.Add(this.t_tap_Control);
            this.t_tab_Control.Location = new System.Drawing.Point(245, 43);
            this.t_tab_Control.Name = "t_tab_Control";
            this.t_tab_Control.SelectedIndex = 0;
            this.t_tab_Control.Size = new System.Drawing.Size(594, 503);
            this.t_tab_Control.TabIndex = 14;
            // 
            // t_tap_Control
            // 
            this.t_tap_Control.BackColor = System.Drawing.SystemColors.Control;
            this.t_tap_Control.Controls.Add(this.t_ltw_BaseCode);
            this.t_tap_Control.Location = new System.Drawing.Point(4, 26);
            this.t_tap_Control.Name = "t_tap_Control";
            this.t_tap_Control.Padding = new System.Windows.Forms.Padding(3);
            this.t_tap_Control.Size = new System.Drawing.Size(586, 473);
            this.t_tap_Control.TabIndex = 1;
            this.t_tap_Control.Text = string.Empty;
            // 
            // t_txt_NodeSearch
            // 
            this.t_txt_NodeSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.t_txt_NodeSearch.AutoHideButton = false;
            this.t_txt_NodeSearch.BackColor = System.Drawing.Color.White;
            this.t_txt_NodeSearch.ButtonStyle = BRIRITOR.UStyle.Model.ButtonStyles.Search;
            this.t_txt_NodeSearch.ExtendControl = null;
            this.t_txt_NodeSearch.ExtendSource = null;
            this.t_txt_NodeSearch.FormattingEnabled = true;
            this.t_txt_NodeSearch.IsSyncReadOnly = true;
            this.t_txt_NodeSearch.Location = new System.Drawing.Point(0, 0);
            this.t_txt_NodeSearch.MaxLength = 32767;
            this.t_txt_NodeSearch.Name = "t_txt_NodeSearch";
            this.t_txt_NodeSearch.Size = new System.Drawing.Size(379, 20);
            this.t_txt_NodeSearch.TabIndex = 8;
            this.t_txt_NodeSearch.TextDisplayFormat = null;
            this.t_txt_NodeSearch.TextSearchFormat = null;
            this.t_txt_NodeSearch.ValidateRecord = false;
            // 
            // t_txt_Filter
            // 
            this.t_txt_Filter.AutoHideButton = false;
            this.t_txt_Filter.BackColor = System.Drawing.Color.White;
            this.t_txt_Filter.ButtonStyle = BRIRITOR.UStyle.Model.ButtonStyles.Delete;
            this.t_txt_Filter.ExtendControl = null;
            this.t_txt_Filter.ExtendSource = null;
            this.t_txt_Filter.FormattingEnabled = true;
            this.t_txt_Filter.IsSyncReadOnly = true;
            this.t_txt_Filter.Location = new System.Drawing.Point(577, 44);
            this.t_txt_Filter.MaxLength = 32767;
            this.t_txt_Filter.Name = "t_txt_Filter";
            this.t_txt_Filter.Size = new System.Drawing.Size(180, 20);
            this.t_txt_Filter.TabIndex = 15;
            this.t_txt_Filter.TextDisplayFormat = null;
            this.t_txt_Filter.TextSearchFormat = null;
            this.t_txt_Filter.ValidateRecord = false;
            this.t_txt_Filter.EditButtonClick += new System.EventHandler(this.t_txt_Filter_EditButtonClick);
            this.t_txt_Filter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.t_txt_Filter_KeyDown);
            // 
            // t_btn_Search
            // 
            this.t_btn_Search.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Search.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Search.Location = new System.Drawing.Point(763, 43);
            this.t_btn_Search.Name = "t_btn_Search";
            this.t_btn_Search.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Search.TabIndex = 16;
            this.t_btn_Search.Text = string.Empty;
            this.t_btn_Search.UseVisualStyleBackColor = false;
            this.t_btn_Search.Click += new System.EventHandler(this.t_btn_Search_Click);
            // 
            // FrmBaseCode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.t_btn_Cancel;
            this.ClientSize = new System.Drawing.Size(850, 590);
            this.Controls.Add(this.t_btn_Search);
            this.Controls.Add(this.t_txt_Filter);
            this.Controls.Add(this.t_tab_Control);
            this.Controls.Add(this.t_btn_Edit);
            this.Controls.Add(this.t_btn_Delete);
            this.Controls.Add(this.t_btn_Add);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.uGroupBox1);
            this.Name = "FrmBaseCode";
            this.Text = string.Empty;
            this.Load += new System.EventHandler(this.CodeBaseForm_Load);
            this.uGroupBox1.ResumeLayout(false);
            this.t_tab_Control.ResumeLayout(false);
            this.t_tap_Control.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private BRIRITOR.UStyle.UGroupBox uGroupBox1;
        private BRIRITOR.UStyle.UTreeView t_tvw_Code;
        private BRIRITOR.UStyle.UButton t_btn_Cancel;
        private BRIRITOR.UStyle.UButton t_btn_Add;
        private BRIRITOR.UStyle.UButton t_btn_Delete;
        private BRIRITOR.UStyle.UButton t_btn_Edit;
        private BRIRITOR.UStyle.UListView t_ltw_BaseCode;
        private BRIRITOR.UStyle.UTabControl t_tab_Control;
        private System.Windows.Forms.TabPage t_tap_Control;
        private System.Windows.Forms.ImageList t_iml_Tree;
        private BRIRITOR.CysaRel.Forms.Search.UecTreeSearch t_uec_NodeSearch;
        private BRIRITOR.UStyle.UButtonEdit t_txt_NodeSearch;
        private BRIRITOR.UStyle.UButtonEdit t_txt_Filter;
        private BRIRITOR.UStyle.UButton t_btn_Search;
    }
}
