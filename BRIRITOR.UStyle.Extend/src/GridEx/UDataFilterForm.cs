/*
 * Small dialog that passes a typed expression to its owner through the OnDataFilterOperater
 * callback, in one of two modes chosen by FilterType. In Filter mode, Enter applies the text as a
 * filter and empty text resets it; in the other mode Enter locates matches and enables the
 * previous and next buttons, which then ask the owner to move between them. FilterType and
 * Expression are read when the form is shown, and the callback must be assigned before the user
 * acts, since every handler invokes it without a null check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// 数据过滤窗口
    /// </summary>
    internal class UDataFilterForm : UBaseForm
    {
        public UDataFilterForm()
        {
            components = null;
            InitializeComponent();
        }


        #region Properties

        /// <summary>
        /// 过滤委托
        /// </summary>
        public DataFilterEventHandler OnDataFilterOperater { get; set; }

        /// <summary>
        /// 表达式过滤类型
        /// </summary>
        public FilterTypes FilterType { get; set; }

        /// <summary>
        /// 过滤表达式
        /// </summary>
        public string Expression { get; set; }

        #endregion

        #region Event

        private void t_cmb_Expression_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (FilterType == FilterTypes.Filter)
                {
                    // Empty text sends ReSetFilter with a null argument instead of filtering by an
                    // empty expression.
                    if (string.IsNullOrEmpty(t_txt_Expression.Text))
                        OnDataFilterOperater(FilterOperateTypes.ReSetFilter, null);
                    else
                        OnDataFilterOperater(FilterOperateTypes.Filter, t_txt_Expression.Text);
                }
                else
                {
                    // The previous and next buttons are enabled only while a non-empty locate
                    // expression is active and disabled again when it is cleared.
                    if (!string.IsNullOrEmpty(t_txt_Expression.Text))
                    {
                        t_btn_Preview.Enabled = t_btn_Next.Enabled = true;
                        OnDataFilterOperater(FilterOperateTypes.Locate, t_txt_Expression.Text);
                    }
                    else
                    {
                        t_btn_Preview.Enabled = t_btn_Next.Enabled = false;
                        OnDataFilterOperater(FilterOperateTypes.ReSetLocate, null);
                    }
                }
            }
        }

        private void t_cmb_Expression_EditButtonClick(object sender, EventArgs e)
        {
            // The edit button clears the text and sends the same reset that Enter on empty text
            // would send in the current mode.
            t_txt_Expression.Text = string.Empty;
            if (FilterType == FilterTypes.Filter)
                OnDataFilterOperater(FilterOperateTypes.ReSetFilter, null);
            else
            {
                t_btn_Next.Enabled = t_btn_Preview.Enabled = false;
                OnDataFilterOperater(FilterOperateTypes.ReSetLocate, null);
            }
        }

        private void UDataFilterForm_Shown(object sender, EventArgs e)
        {
            if (FilterType == FilterTypes.Filter)
            {
                t_btn_Preview.Visible = false;
                t_btn_Next.Visible = false;
                // The form is made taller in locate mode to fit the button row placed at y 77.
                this.Height = 77;
                t_lb_Title.Text = BRIRITOR.UStyle.Properties.ResourcesEx.H_065;
                Text = BRIRITOR.UStyle.Properties.ResourcesEx.H_028;
            }
            else
            {
                t_btn_Preview.Visible = true;
                t_btn_Next.Visible = true;
                this.Height = 108;
                t_lb_Title.Text = BRIRITOR.UStyle.Properties.ResourcesEx.H_066;
                Text = BRIRITOR.UStyle.Properties.ResourcesEx.H_029;
            }
            // Expression is copied into the text box only here; edits are not written back to the
            // property and reach the owner only through the callback.
            t_txt_Expression.Text = Expression;
        }


        /// <summary>
        /// Preview and Next pass no argument, so the owner keeps track of the current located
        /// position itself.
        /// </summary>
        private void t_btn_Preview_Click(object sender, EventArgs e)
        {
            OnDataFilterOperater(FilterOperateTypes.Preview, null);
        }

        private void t_btn_Next_Click(object sender, EventArgs e)
        {
            OnDataFilterOperater(FilterOperateTypes.Next, null);
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_txt_Expression = new UButtonEdit(this.components);
            this.t_lb_Title = new ULabel(this.components);
            this.t_btn_Preview = new UButton(this.components);
            this.t_btn_Next = new UButton(this.components);
            this.SuspendLayout();
            // 
            // t_txt_Expression
            // 
            this.t_txt_Expression.AutoHideButton = false;
            this.t_txt_Expression.BackColor = System.Drawing.Color.White;
            this.t_txt_Expression.ButtonStyle = BRIRITOR.UStyle.Model.ButtonStyles.Delete;
            this.t_txt_Expression.ExtendControl = null;
            this.t_txt_Expression.ExtendSource = null;
            this.t_txt_Expression.FormattingEnabled = true;
            this.t_txt_Expression.Location = new System.Drawing.Point(72, 46);
            this.t_txt_Expression.MaxLength = 32767;
            this.t_txt_Expression.Name = "t_cmb_Expression";
            this.t_txt_Expression.Size = new System.Drawing.Size(312, 20);
            this.t_txt_Expression.TabIndex = 0;
            this.t_txt_Expression.TextDisplayFormat = null;
            this.t_txt_Expression.TextSearchFormat = null;
            this.t_txt_Expression.ValidateRecord = false;
            this.t_txt_Expression.EditButtonClick += new System.EventHandler(this.t_cmb_Expression_EditButtonClick);
            this.t_txt_Expression.KeyDown += new System.Windows.Forms.KeyEventHandler(this.t_cmb_Expression_KeyDown);
            // 
            // t_lb_Title
            // 
            this.t_lb_Title.AutoSize = true;
            this.t_lb_Title.BackColor = System.Drawing.Color.Transparent;
            this.t_lb_Title.Location = new System.Drawing.Point(13, 50);
            this.t_lb_Title.Name = "t_lb_Title";
            this.t_lb_Title.Size = new System.Drawing.Size(53, 12);
            this.t_lb_Title.TabIndex = 1;
            this.t_lb_Title.Text = "过滤条件";
            // 
            // t_btn_Preview
            // 
            this.t_btn_Preview.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Preview.Enabled = false;
            this.t_btn_Preview.Location = new System.Drawing.Point(228, 77);
            this.t_btn_Preview.Name = "t_btn_Preview";
            this.t_btn_Preview.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Preview.TabIndex = 2;
            this.t_btn_Preview.Text = "上一个";
            this.t_btn_Preview.UseVisualStyleBackColor = false;
            this.t_btn_Preview.Click += new System.EventHandler(this.t_btn_Preview_Click);
            // 
            // t_btn_Next
            // 
            this.t_btn_Next.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Next.Enabled = false;
            this.t_btn_Next.Location = new System.Drawing.Point(309, 77);
            this.t_btn_Next.Name = "t_btn_Next";
            this.t_btn_Next.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Next.TabIndex = 3;
            this.t_btn_Next.Text = "下一个";
            this.t_btn_Next.UseVisualStyleBackColor = false;
            this.t_btn_Next.Click += new System.EventHandler(this.t_btn_Next_Click);
            // 
            // UDataFilterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(399, 77);
            this.Controls.Add(this.t_btn_Next);
            this.Controls.Add(this.t_btn_Preview);
            this.Controls.Add(this.t_lb_Title);
            this.Controls.Add(this.t_txt_Expression);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UDataFilterForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "数据过滤";
            this.Shown += new System.EventHandler(this.UDataFilterForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private UButtonEdit t_txt_Expression;
        private ULabel t_lb_Title;
        private UButton t_btn_Preview;
        private UButton t_btn_Next;

        #endregion

    }
}
