namespace BRIRITOR.CysaRel.Forms.Search
{
    partial class UecListSearch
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

        #region 组件设计器生成的代码

        private BRIRITOR.UStyle.ULabel t_lbl_Down;
        private BRIRITOR.UStyle.ULabel t_lbl_Up;
        private BRIRITOR.UStyle.UButtonEdit t_txt_NodeSearch;
        private BRIRITOR.UStyle.ULabel t_lbl_Result;

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_lbl_Down = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_lbl_Up = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txt_NodeSearch = new BRIRITOR.UStyle.UButtonEdit(this.components);
            this.t_lbl_Result = new BRIRITOR.UStyle.ULabel(this.components);
            this.SuspendLayout();
            // 
            // t_lbl_Down
            // 
            this.t_lbl_Down.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.t_lbl_Down.AutoSize = true;
            this.t_lbl_Down.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Down.Cursor = System.Windows.Forms.Cursors.Hand;
            this.t_lbl_Down.Image = global::BRIRITOR.CysaRel.Forms.Properties.Resources.Down;
            this.t_lbl_Down.Location = new System.Drawing.Point(166, 3);
            this.t_lbl_Down.Name = "t_lbl_Down";
            this.t_lbl_Down.Size = new System.Drawing.Size(11, 12);
            this.t_lbl_Down.TabIndex = 10;
            this.t_lbl_Down.Text = "　";
            this.t_lbl_Down.Click += new System.EventHandler(this.t_lbl_Down_Click);
            // 
            // t_lbl_Up
            // 
            this.t_lbl_Up.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.t_lbl_Up.AutoSize = true;
            this.t_lbl_Up.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Up.Cursor = System.Windows.Forms.Cursors.Hand;
            this.t_lbl_Up.Image = global::BRIRITOR.CysaRel.Forms.Properties.Resources.Up;
            this.t_lbl_Up.Location = new System.Drawing.Point(149, 3);
            this.t_lbl_Up.Name = "t_lbl_Up";
            this.t_lbl_Up.Size = new System.Drawing.Size(11, 12);
            this.t_lbl_Up.TabIndex = 9;
            this.t_lbl_Up.Text = "　";
            this.t_lbl_Up.Click += new System.EventHandler(this.t_lbl_Up_Click);
            // 
            // t_txt_NodeSearch
            // 
            this.t_txt_NodeSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.t_txt_NodeSearch.AutoHideButton = false;
            this.t_txt_NodeSearch.BackColor = System.Drawing.Color.White;
            this.t_txt_NodeSearch.ButtonStyle = BRIRITOR.UStyle.Model.ButtonStyles.Right;
            this.t_txt_NodeSearch.ExtendControl = null;
            this.t_txt_NodeSearch.ExtendSource = null;
            this.t_txt_NodeSearch.FormattingEnabled = true;
            this.t_txt_NodeSearch.IsSyncReadOnly = true;
            this.t_txt_NodeSearch.Location = new System.Drawing.Point(0, 0);
            this.t_txt_NodeSearch.MaxLength = 32767;
            this.t_txt_NodeSearch.Name = "t_txt_NodeSearch";
            this.t_txt_NodeSearch.Size = new System.Drawing.Size(143, 20);
            this.t_txt_NodeSearch.TabIndex = 8;
            this.t_txt_NodeSearch.TextDisplayFormat = null;
            this.t_txt_NodeSearch.TextSearchFormat = null;
            this.t_txt_NodeSearch.ValidateRecord = false;
            this.t_txt_NodeSearch.EditButtonClick += new System.EventHandler(this.t_txt_NodeSearch_EditButtonClick);
            this.t_txt_NodeSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.t_txt_NodeSearch_KeyDown);
            // 
            // t_lbl_Result
            // 
            this.t_lbl_Result.AutoSize = true;
            this.t_lbl_Result.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Result.Location = new System.Drawing.Point(3, 23);
            this.t_lbl_Result.Name = "t_lbl_Result";
            this.t_lbl_Result.Size = new System.Drawing.Size(11, 12);
            this.t_lbl_Result.TabIndex = 11;
            this.t_lbl_Result.Text = "　";
            // 
            // UecListSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_lbl_Result);
            this.Controls.Add(this.t_lbl_Down);
            this.Controls.Add(this.t_lbl_Up);
            this.Controls.Add(this.t_txt_NodeSearch);
            this.Name = "UecListSearch";
            this.Size = new System.Drawing.Size(180, 21);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
