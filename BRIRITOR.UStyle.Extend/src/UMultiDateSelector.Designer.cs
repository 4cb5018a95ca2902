namespace BRIRITOR.UStyle
{
    partial class UMultiDateSelector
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

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_lbl_Add = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_dsb_DateSelector = new BRIRITOR.UStyle.DateSelectorEx.UDateSelectorBox(this.components);
            this.SuspendLayout();
            // 
            // t_lbl_Add
            // 
            this.t_lbl_Add.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.t_lbl_Add.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Add.Cursor = System.Windows.Forms.Cursors.Hand;
            this.t_lbl_Add.Location = new System.Drawing.Point(157, 0);
            this.t_lbl_Add.Name = "t_lbl_Add";
            this.t_lbl_Add.Size = new System.Drawing.Size(20, 20);
            this.t_lbl_Add.TabIndex = 2;
            this.t_lbl_Add.Click += new System.EventHandler(this.t_lbl_Add_Click);
            this.t_lbl_Add.MouseEnter += new System.EventHandler(this.t_lbl_Add_MouseEnter);
            this.t_lbl_Add.MouseLeave += new System.EventHandler(this.t_lbl_Add_MouseLeave);
            // 
            // t_dsb_DateSelector
            // 
            this.t_dsb_DateSelector.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.t_dsb_DateSelector.BackColor = System.Drawing.Color.White;
            this.t_dsb_DateSelector.DateFormat = "yyyy-MM-dd";
            this.t_dsb_DateSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.t_dsb_DateSelector.FormattingEnabled = true;
            this.t_dsb_DateSelector.Items = null;
            this.t_dsb_DateSelector.Location = new System.Drawing.Point(0, 0);
            this.t_dsb_DateSelector.MaxLength = 32767;
            this.t_dsb_DateSelector.Name = "t_dsb_DateSelector";
            this.t_dsb_DateSelector.ReadOnlyColor = BRIRITOR.UStyle.Model.ReadOnlyColors.Unchanged;
            this.t_dsb_DateSelector.Size = new System.Drawing.Size(154, 20);
            this.t_dsb_DateSelector.TabIndex = 3;
            this.t_dsb_DateSelector.TextDisplayFormat = null;
            this.t_dsb_DateSelector.TextSearchFormat = null;
            this.t_dsb_DateSelector.ValidateRecord = false;
            this.t_dsb_DateSelector.ValueChanged += new System.EventHandler(this.t_dsb_DateSelector_ValueChanged);
            // 
            // UMultiDateSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_dsb_DateSelector);
            this.Controls.Add(this.t_lbl_Add);
            this.Name = "UMultiDateSelector";
            this.Size = new System.Drawing.Size(177, 20);
            this.ResumeLayout(false);
        }

        #endregion

        private ULabel t_lbl_Add;
        private BRIRITOR.UStyle.DateSelectorEx.UDateSelectorBox t_dsb_DateSelector;
    }
}
