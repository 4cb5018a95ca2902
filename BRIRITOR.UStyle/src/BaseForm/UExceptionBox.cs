/*
 * Shows an exception in a borderless message box built on UStateMessageBox. ShowExceptionContent
 * puts the exception type and message into a content panel that is created on first use, and puts
 * the full exception text into a read-only text box. It then collapses the details and calls the
 * configured after-open callback. A toggle label grows the form to reveal the details and shrinks
 * it to hide them, and a copy label puts the details text on the clipboard.
 */
using System;
using BRIRITOR.UStyle.Model;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.UStyle.BaseControl;

namespace BRIRITOR.UStyle.BaseForm
{
    /// <summary>
    /// 异常Messagebox,显示异常信息
    /// </summary>
    internal class UExceptionBox : UStateMessageBox
    {
        #region SubControl

        private ExceptionContent m_ExceptionControl;
        /// <summary>
        /// Created on first access at 110 pixels high and handed to AddNestingControl, which docks
        /// it Fill; the Dock assignment after that call sets it to Top instead.
        /// </summary>
        private ExceptionContent ExceptionControl
        {
            get
            {
                if (m_ExceptionControl == null)
                {
                    m_ExceptionControl = new ExceptionContent();
                    m_ExceptionControl.Height = 110;
                    this.AddNestingControl(m_ExceptionControl);
                    m_ExceptionControl.Dock = DockStyle.Top;
                }
                return m_ExceptionControl;
            }
        }

        #endregion

        #region Property
        private bool m_ShowMoreInfo;
        #endregion

        #region ShowProperiy
        private bool ShowMoreInfo
        {
            get { return m_ShowMoreInfo; }
            // The details text box spans Y 185 to 455 (185 + 270), so a height of 460 shows all of
            // it and a height of 182 cuts it off just below the button row.
            set
            {
                m_ShowMoreInfo = value;
                t_txtMoreInfo.Visible = value;
                if (m_ShowMoreInfo) this.Height = 460;
                else this.Height = 182;
            }
        }
        #endregion

        #region UI Event
        /// <summary>
        /// Shared by both image labels: the label moves one pixel up and left while hovered, and
        /// MouseLeave moves it back, so the two handlers must stay paired.
        /// </summary>
        void t_lb_Copy_MouseEnter(object sender, EventArgs e)
        {
            Label l = sender as Label;
            if (l == null) return;
            l.Left -= 1;
            l.Top -= 1;
        }

        void t_lb_Copy_MouseLeave(object sender, EventArgs e)
        {
            Label l = sender as Label;
            if (l == null) return;
            l.Left += 1;
            l.Top += 1;
        }

        void t_btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void t_lb_Copy_Click(object sender, EventArgs e)
        {
            // Copies the full exception text, not only the message shown in the content panel.
            Clipboard.SetText(t_txtMoreInfo.Text);
        }

        private void t_lb_More_Click(object sender, EventArgs e)
        {
            ShowMoreInfo = !ShowMoreInfo;
        }
        #endregion
        /// <summary>
        /// 错误提示窗
        /// </summary>
        public UExceptionBox()
        {
            m_ShowMoreInfo = false;
            InitializeComponent();
        }

        /// <summary>
        /// 显示异常信息
        /// </summary>
        /// <param name="myEx"></param>
        public void ShowExceptionContent(Exception myEx)
        {
            // A null exception leaves the box unchanged, so whatever content it had before stays.
            if (myEx == null) return;
            ExceptionControl.SetExceptionContent(myEx.GetType().ToString(),
                                                            myEx.Message,
                                                            MessageBoxTypes.Error);
            t_txtMoreInfo.Text = myEx.ToString();
            // Collapsed on every call, so a box that is reused always opens at its small height.
            this.ShowMoreInfo = false;
            // The hook receives the same exception after the box has been filled in.
            if (UStyleConfig.AfterOpenExceptionForm != null)
                UStyleConfig.AfterOpenExceptionForm(myEx);
        }

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private UButton t_btn_Close;
        private ULabel t_lb_More;
        private ULabel t_lb_Copy;
        private UTextBox t_txtMoreInfo;
        private System.Windows.Forms.ToolTip t_Tip;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UExceptionBox));
            this.t_btn_Close = new UButton(this.components);
            this.t_txtMoreInfo = new UTextBox(this.components);
            this.t_lb_More = new ULabel(this.components);
            this.t_lb_Copy = new ULabel(this.components);
            this.t_Tip = new System.Windows.Forms.ToolTip(this.components);
            this.t_plContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_lblTItle
            // 
            this.t_lblTItle.Location = new System.Drawing.Point(3, 2);
            this.t_lblTItle.Size = new System.Drawing.Size(444, 32);
            this.t_lblTItle.Text = "UExceptionBox";
            // 
            // t_lblClose
            // 
            this.t_lblClose.Location = new System.Drawing.Point(406, 8);
            // 
            // t_plContainer
            // 
            this.t_plContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.t_plContainer.Controls.Add(this.t_lb_More);
            this.t_plContainer.Controls.Add(this.t_lb_Copy);
            this.t_plContainer.Controls.Add(this.t_btn_Close);
            this.t_plContainer.Location = new System.Drawing.Point(5, 37);
            this.t_plContainer.Size = new System.Drawing.Size(442, 139);
            // 
            // t_btn_Close
            // 
            this.t_btn_Close.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Close.Location = new System.Drawing.Point(360, 112);
            this.t_btn_Close.Name = "t_btn_Close";
            this.t_btn_Close.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Close.TabIndex = 2;
            this.t_btn_Close.Text = "Close";
            this.t_btn_Close.UseVisualStyleBackColor = true;
            this.t_btn_Close.Click += new System.EventHandler(this.t_btn_Close_Click);
            // 
            // t_txtMoreInfo
            // 
            this.t_txtMoreInfo.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txtMoreInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txtMoreInfo.DoubleByteControlMode = DoubleByteControlModes.None;
            this.t_txtMoreInfo.Location = new System.Drawing.Point(5, 185);
            this.t_txtMoreInfo.Multiline = true;
            this.t_txtMoreInfo.Name = "t_txtMoreInfo";
            this.t_txtMoreInfo.ReadOnly = true;
            this.t_txtMoreInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.t_txtMoreInfo.Size = new System.Drawing.Size(442, 270);
            this.t_txtMoreInfo.TabIndex = 6;
            // 
            // t_lb_More
            // 
            this.t_lb_More.BackColor = System.Drawing.Color.Transparent;
            this.t_lb_More.Cursor = System.Windows.Forms.Cursors.Hand;
            this.t_lb_More.Image = ((System.Drawing.Image)(resources.GetObject("t_lb_More.Image")));
            this.t_lb_More.Location = new System.Drawing.Point(33, 114);
            this.t_lb_More.Name = "t_lb_More";
            this.t_lb_More.Size = new System.Drawing.Size(18, 21);
            this.t_lb_More.TabIndex = 1;
            this.t_Tip.SetToolTip(this.t_lb_More, "More");
            this.t_lb_More.Click += new System.EventHandler(this.t_lb_More_Click);
            this.t_lb_More.MouseEnter += new System.EventHandler(this.t_lb_Copy_MouseEnter);
            this.t_lb_More.MouseLeave += new System.EventHandler(this.t_lb_Copy_MouseLeave);
            // 
            // t_lb_Copy
            // 
            this.t_lb_Copy.BackColor = System.Drawing.Color.Transparent;
            this.t_lb_Copy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.t_lb_Copy.Image = ((System.Drawing.Image)(resources.GetObject("t_lb_Copy.Image")));
            this.t_lb_Copy.Location = new System.Drawing.Point(9, 114);
            this.t_lb_Copy.Name = "t_lb_Copy";
            this.t_lb_Copy.Size = new System.Drawing.Size(18, 21);
            this.t_lb_Copy.TabIndex = 0;
            this.t_Tip.SetToolTip(this.t_lb_Copy, "Copy");
            this.t_lb_Copy.Click += new System.EventHandler(this.t_lb_Copy_Click);
            this.t_lb_Copy.MouseEnter += new System.EventHandler(this.t_lb_Copy_MouseEnter);
            this.t_lb_Copy.MouseLeave += new System.EventHandler(this.t_lb_Copy_MouseLeave);
            // 
            // UExceptionBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(452, 181);
            this.Controls.Add(this.t_txtMoreInfo);
            this.Name = "UExceptionBox";
            this.Text = "UExceptionBox";
            this.Controls.SetChildIndex(this.t_txtMoreInfo, 0);
            this.Controls.SetChildIndex(this.t_lblTItle, 0);
            this.Controls.SetChildIndex(this.t_plContainer, 0);
            this.Controls.SetChildIndex(this.t_lblClose, 0);
            this.t_plContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
