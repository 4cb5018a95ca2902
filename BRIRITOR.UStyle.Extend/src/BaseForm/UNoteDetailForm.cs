/*
 * Shows a note text in a read-only, multiline, vertically scrolling text box that grows with the
 * dialog.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace BRIRITOR.UStyle.BaseForm
{
    /// <summary>
    /// 登録者備考
    /// </summary>
    internal class UNoteDetailForm : UBaseForm
    {
        private System.ComponentModel.IContainer components = null;
        private UTextBox t_txt_Detail;

        /// <summary>
        /// The text is set after InitializeComponent, because the text box is created there.
        /// </summary>
        public UNoteDetailForm(string noteText)
        {
            InitializeComponent();
            t_txt_Detail.Text = noteText;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UNoteDetailForm));
            this.t_txt_Detail = new UTextBox(this.components);
            this.SuspendLayout();
            // 
            // t_txt_Detail
            // 
            this.t_txt_Detail.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.t_txt_Detail.BackColor = Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.t_txt_Detail.BorderStyle = BorderStyle.FixedSingle;
            this.t_txt_Detail.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_Detail.Location = new Point(12, 47);
            this.t_txt_Detail.Multiline = true;
            this.t_txt_Detail.Name = "t_txt_Detail";
            this.t_txt_Detail.ReadOnly = true;
            this.t_txt_Detail.ScrollBars = ScrollBars.Vertical;
            this.t_txt_Detail.Size = new Size(416, 138);
            this.t_txt_Detail.TabIndex = 0;
            // 
            // UNoteDetailForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(440, 198);
            this.Controls.Add(this.t_txt_Detail);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(440, 184);
            this.Name = "UNoteDetailForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = ObfuscatorStrings.StringTable.Get(15340);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
