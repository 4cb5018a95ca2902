using System.Windows.Forms;
using BRIRITOR.UStyle.ControlEx;
using System.ComponentModel;

namespace BRIRITOR.UStyle.BaseControl
{
    partial class UComboBoxSet
    {
        #region

        private System.ComponentModel.IContainer components;

        #region Windows Forms Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_lblSet = new System.Windows.Forms.LinkLabel();
            this.t_btn_Cancel = new UButton(components);
            this.t_btn_Enter = new UButton(components);
            this.SuspendLayout();
            // 
            // LinkSet
            // 
            this.t_lblSet.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.t_lblSet.Location = new System.Drawing.Point(3, 1);
            this.t_lblSet.Name = "LinkSet";
            this.t_lblSet.Size = new System.Drawing.Size(309, 18);
            this.t_lblSet.TabIndex = 1;
            this.t_lblSet.TabStop = true;
            this.t_lblSet.Text = "仅显示符合关键字的项目";
            this.t_lblSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.t_lblSet.Click += new System.EventHandler(this.t_lblSet_Click);
            this.t_lblSet.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.t_lblSet_PreviewKeyDown);
            // 
            // btnCancel
            //
            this.t_btn_Cancel.Anchor =( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.t_btn_Cancel.Location = new System.Drawing.Point(526, 1);
            this.t_btn_Cancel.Name = "btnCancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(65, 20);
            this.t_btn_Cancel.TabIndex = 3;
            this.t_btn_Cancel.Text = "取 消";
            this.t_btn_Cancel.UseVisualStyleBackColor = true;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // btnEnter 
            // 
            this.t_btn_Enter.Anchor =( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.t_btn_Enter.Location = new System.Drawing.Point(455, 1);
            this.t_btn_Enter.Name = "btnEnter";
            this.t_btn_Enter.Size = new System.Drawing.Size(65, 20);
            this.t_btn_Enter.TabIndex = 2;
            this.t_btn_Enter.Text = "确 定";
            this.t_btn_Enter.UseVisualStyleBackColor = true;
            this.t_btn_Enter.Click += new System.EventHandler(this.t_btn_Enter_Click);
            // 
            // UComboBoxSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_Enter);
            this.Controls.Add(this.t_lblSet);
            this.Name = "UComboBoxSet";
            this.Size = new System.Drawing.Size(594, 21);
            this.ResumeLayout(false);
        }

        #endregion Windows Forms Designer generated code
        #endregion

        #region IDisposable members
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }//if
            base.Dispose(disposing);
        }//void Dispose
        #endregion

        #region Fields

        private System.Windows.Forms.LinkLabel t_lblSet;
        private UButton t_btn_Enter;
        private UButton t_btn_Cancel;

        #endregion Fields
    }
}
