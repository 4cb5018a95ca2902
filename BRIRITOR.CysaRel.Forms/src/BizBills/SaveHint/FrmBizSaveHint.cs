/*
 * Shows a prompt after a bill is saved, with a row of buttons along the bottom right. The caller's
 * buttons from MSaveHintParams.Items come first, followed by the built-in Print, Copy, New, Send
 * and View buttons. The caller sets SaveHintParam, calls BindData to fill the labels and then
 * shows the form. On load the buttons are built and the form is widened if they need more room.
 * After the form closes, OperationType tells which built-in button was pressed, or holds None.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using BRIRITOR.UStyle;

using BRIRITOR.CysaRel.Forms.Properties;

namespace BRIRITOR.CysaRel.Forms.BizBills.SaveHint
{
    internal class FrmBizSaveHint : UBaseForm
    {
        /// <summary>
        /// Caller items followed by the built-in ones, in left-to-right display order; rebuilt on
        /// each Load.
        /// </summary>
        List<MButtonFunction> m_ShowButtons;
        /// <summary>
        /// Width the button row needs, as computed by CreateButtons; Load compares it with 420, the
        /// designer's client width.
        /// </summary>
        int m_TotalWidth;
        /// <summary>
        /// Set only by a button click, so it stays None if the form is closed any other way.
        /// </summary>
        public BillsOperations OperationType { get; private set; }
        public MSaveHintParams SaveHintParam { get; set; }

        private System.ComponentModel.IContainer components = null;
        private ULabel uLabel1;
        private ULabel t_lblDescrible;
        private ULabel t_lblNumber;
        private ULabel t_lbl_Title;

        public FrmBizSaveHint()
        {
            InitializeComponent();
            OperationType = BillsOperations.None;
        }
        #region 事件
        private void FrmBizSaveHint_Load(object sender, EventArgs e)
        {
            // Without parameters the form opens with no buttons at all.
            if (SaveHintParam == null)
                return;
            try
            {
                if (!string.IsNullOrEmpty(UStyleConfig.UnifiedMessageTitle))
                    this.Text = UStyleConfig.UnifiedMessageTitle;
                m_ShowButtons = new List<MButtonFunction>();
                if (SaveHintParam.Items != null)
                    m_ShowButtons.AddRange(SaveHintParam.Items);
                CreateSystemButtonConfig();
                CreateButtons();
                // This only ever widens the form. For example, five default 65-wide buttons give
                // 5*65 + 5*6 + 120 = 475, and since the buttons are anchored right they follow the
                // right edge.
                if (m_TotalWidth > 420)
                    this.Width = m_TotalWidth;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        private void FunctionButton_Click(object sender, EventArgs e)
        {
            UButton button = sender as UButton;
            if (button == null)
                return;
            try
            {
                MButtonFunction func = button.Tag as MButtonFunction;
                // A built-in button's FunctionName is mapped onto BillsOperations by
                // case-insensitive name, so each name needs a matching enum member or Enum.Parse
                // throws.
                if (func.IsSystem)
                {
                    OperationType = (BillsOperations)Enum.Parse(typeof(BillsOperations), func.FunctionName, true);
                    this.Close();
                }
                else
                {
                    // A custom button closes the dialog first and only then runs the caller's
                    // handler, with OperationType left at None.
                    this.OperationType = BillsOperations.None;
                    this.Close();
                    func.ButtonClick(sender, e);
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        #endregion

        #region 创建按钮
        /// <summary>
        /// Requires SaveHintParam to be set. With a LocalCodeTitle, the number label is placed 2
        /// pixels after the formatted title. Without one, the title and number are hidden and the
        /// description moves 18 pixels down.
        /// </summary>
        public void BindData(string billCode)
        {
            t_lblNumber.Text = billCode;
            t_lblDescrible.Text = SaveHintParam.FrontText;
            if (!string.IsNullOrEmpty(SaveHintParam.LocalCodeTitle))
            {
                t_lbl_Title.Text = string.Format(Resources.H_2052, SaveHintParam.LocalCodeTitle);
                t_lblNumber.Location = new System.Drawing.Point(t_lbl_Title.Right + 2, t_lblNumber.Top);
            }
            else
            {
                t_lblDescrible.Top += 18;
                t_lbl_Title.Visible = false;
                t_lblNumber.Visible = false;
            }
        }
        /// <summary>
        /// Appends the built-in buttons after the caller's, so they sit on the right. View is
        /// always added, and the others only when their Display flag is set. Print and Send are
        /// disabled while their Forbidden flag is true.
        /// </summary>
        private void CreateSystemButtonConfig()
        {
            MButtonFunction button = null;
            if (SaveHintParam.DisplayPrintButton)
            {
                button = new MButtonFunction("Print");
                button.Enabled = !SaveHintParam.ForbiddenPrint;
                button.Title = Resources.H_2053;
                m_ShowButtons.Add(button);
            }
            if (SaveHintParam.DisplayCopyButton)
            {
                button = new MButtonFunction("Copy");
                button.Title = Resources.H_2054;
                m_ShowButtons.Add(button);
            }
            if (SaveHintParam.DisplayNewButton)
            {
                button = new MButtonFunction("New");
                button.Title = Resources.H_2055;
                m_ShowButtons.Add(button);
            }
            if (SaveHintParam.DisplaySendButton)
            {
                button = new MButtonFunction("Send");
                button.Enabled = !SaveHintParam.ForbiddenSend;
                button.Title = Resources.H_2056;
                m_ShowButtons.Add(button);
            }
            button = new MButtonFunction("View");
            button.Title = Resources.H_2057;
            m_ShowButtons.Add(button);
        }
        /// <summary>
        /// Walks the list from the end, placing each button left of the previous one with a 6-pixel
        /// gap at y 125, starting 14 pixels in from the right edge. This puts the last item
        /// rightmost. Each button keeps its MButtonFunction in Tag for the click handler.
        /// </summary>
        private void CreateButtons()
        {
            int x = this.Width - 14;
            m_TotalWidth = 0;
            for (int i = m_ShowButtons.Count - 1; i >= 0; i--)
            {
                x -= (m_ShowButtons[i].Width + 6);
                UButton buuton = new UButton();
                buuton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                buuton.Text = m_ShowButtons[i].Title;
                buuton.Height = 23;
                buuton.Width = m_ShowButtons[i].Width;
                buuton.Location = new System.Drawing.Point(x, 125);
                buuton.Enabled = m_ShowButtons[i].Enabled;
                buuton.Tag = m_ShowButtons[i];
                buuton.Click += new EventHandler(FunctionButton_Click);
                this.Controls.Add(buuton);
                m_TotalWidth += buuton.Width;
            }
            // Adds the 6-pixel gaps and a 120-pixel margin to the summed button widths.
            m_TotalWidth += (m_ShowButtons.Count * 6 + 120);
        }
        #endregion

        #region 设计器
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The labels' designer texts are placeholders that BindData replaces.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.uLabel1 = new ULabel(this.components);
            this.t_lblDescrible = new ULabel(this.components);
            this.t_lblNumber = new ULabel(this.components);
            this.t_lbl_Title = new ULabel(this.components);
            this.SuspendLayout();
            // 
            // uLabel1
            // 
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Image = Resources.Success;
            this.uLabel1.Location = new System.Drawing.Point(18, 57);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(63, 56);
            this.uLabel1.TabIndex = 0;
            // 
            // t_lblDescrible
            // 
            this.t_lblDescrible.AutoSize = true;
            this.t_lblDescrible.BackColor = System.Drawing.Color.Transparent;
            this.t_lblDescrible.Location = new System.Drawing.Point(104, 63);
            this.t_lblDescrible.Name = "t_lblDescrible";
            this.t_lblDescrible.Size = new System.Drawing.Size(77, 12);
            this.t_lblDescrible.TabIndex = 1;
            this.t_lblDescrible.Text = "t_lblDescrible";
            // 
            // t_lblNumber
            // 
            this.t_lblNumber.AutoSize = true;
            this.t_lblNumber.BackColor = System.Drawing.Color.Transparent;
            this.t_lblNumber.Font = new System.Drawing.Font(this.Font.FontFamily, 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_lblNumber.Location = new System.Drawing.Point(235, 87);
            this.t_lblNumber.Name = "t_lblNumber";
            this.t_lblNumber.Size = new System.Drawing.Size(44, 12);
            this.t_lblNumber.TabIndex = 2;
            this.t_lblNumber.Text = "t_lblNumber";
            // 
            // t_lbl_Title
            // 
            this.t_lbl_Title.AutoSize = true;
            this.t_lbl_Title.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Title.Location = new System.Drawing.Point(104, 87);
            this.t_lbl_Title.Name = "t_lbl_Title";
            this.t_lbl_Title.Size = new System.Drawing.Size(125, 12);
            this.t_lbl_Title.TabIndex = 3;
            this.t_lbl_Title.Text = "t_lbl_Title";
            // 
            // FrmBizSaveHint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 165);
            this.Controls.Add(this.t_lbl_Title);
            this.Controls.Add(this.t_lblNumber);
            this.Controls.Add(this.t_lblDescrible);
            this.Controls.Add(this.uLabel1);
            this.Name = "FrmBizSaveHint";
            this.Text = "FrmBizSaveHint";
            this.Load += new System.EventHandler(this.FrmBizSaveHint_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
