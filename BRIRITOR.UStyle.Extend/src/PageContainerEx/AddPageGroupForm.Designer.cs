using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.UStyle.PageContainerEx
{
    partial class AddPageGroupForm
    {
        /// <summary>
        /// 设计器变量。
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
            this.t_gbGroup = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_txtDescrible = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel2 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txtName = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_btnEnter = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btnCancel = new BRIRITOR.UStyle.UButton(this.components);
            this.t_gbGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_gbGroup
            // 
            this.t_gbGroup.BackColor = System.Drawing.Color.Transparent;
            this.t_gbGroup.CaptionTextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_gbGroup.Controls.Add(this.t_txtDescrible);
            this.t_gbGroup.Controls.Add(this.uLabel2);
            this.t_gbGroup.Controls.Add(this.t_txtName);
            this.t_gbGroup.Controls.Add(this.uLabel1);
            this.t_gbGroup.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.BottomLine;
            this.t_gbGroup.Location = new System.Drawing.Point(9, 45);
            this.t_gbGroup.Name = "t_gbGroup";
            this.t_gbGroup.Size = new System.Drawing.Size(317, 100);
            this.t_gbGroup.TabIndex = 0;
            this.t_gbGroup.TabStop = false;
            this.t_gbGroup.Text = "基本信息";
            // 
            // t_txtDescrible
            // 
            this.t_txtDescrible.BackColor = System.Drawing.Color.White;
            this.t_txtDescrible.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txtDescrible.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.DisAllow;
            this.t_txtDescrible.Location = new System.Drawing.Point(61, 47);
            this.t_txtDescrible.MaxLength = 100;
            this.t_txtDescrible.Multiline = true;
            this.t_txtDescrible.Name = "t_txtDescrible";
            this.t_txtDescrible.Size = new System.Drawing.Size(240, 53);
            this.t_txtDescrible.TabIndex = 3;
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(26, 52);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new System.Drawing.Size(29, 12);
            this.uLabel2.TabIndex = 2;
            this.uLabel2.Text = "说明";
            // 
            // t_txtName
            // 
            this.t_txtName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(235)))), ((int)(((byte)(205)))));
            this.t_txtName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txtName.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.DisAllow;
            this.t_txtName.Location = new System.Drawing.Point(61, 20);
            this.t_txtName.MaxLength = 20;
            this.t_txtName.MustInput = true;
            this.t_txtName.Name = "t_txtName";
            this.t_txtName.Size = new System.Drawing.Size(240, 21);
            this.t_txtName.TabIndex = 1;
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(26, 29);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(29, 12);
            this.uLabel1.TabIndex = 0;
            this.uLabel1.Text = "名称";
            // 
            // t_btnEnter
            // 
            this.t_btnEnter.BackColor = System.Drawing.Color.Transparent;
            this.t_btnEnter.Location = new System.Drawing.Point(174, 158);
            this.t_btnEnter.Name = "t_btnEnter";
            this.t_btnEnter.Size = new System.Drawing.Size(65, 23);
            this.t_btnEnter.TabIndex = 1;
            this.t_btnEnter.Text = "确定 (&O)";
            this.t_btnEnter.UseVisualStyleBackColor = false;
            this.t_btnEnter.Click += new System.EventHandler(this.t_btnEnter_Click);
            // 
            // t_btnCancel
            // 
            this.t_btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btnCancel.Location = new System.Drawing.Point(245, 158);
            this.t_btnCancel.Name = "t_btnCancel";
            this.t_btnCancel.Size = new System.Drawing.Size(65, 23);
            this.t_btnCancel.TabIndex = 2;
            this.t_btnCancel.Text = "取消 (&C)";
            this.t_btnCancel.UseVisualStyleBackColor = false;
            this.t_btnCancel.Click += new System.EventHandler(this.t_btnCancel_Click);
            // 
            // AddPageGroupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(334, 197);
            this.Controls.Add(this.t_btnCancel);
            this.Controls.Add(this.t_btnEnter);
            this.Controls.Add(this.t_gbGroup);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddPageGroupForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "分组页面";
            this.t_gbGroup.ResumeLayout(false);
            this.t_gbGroup.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private UGroupBox t_gbGroup;
        private UTextBox t_txtDescrible;
        private ULabel uLabel2;
        private UTextBox t_txtName;
        private ULabel uLabel1;
        private UButton t_btnEnter;
        private UButton t_btnCancel;
    }
}
