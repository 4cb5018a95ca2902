namespace BRIRITOR.UStyle.ControlEx
{
    partial class UDateTimePanel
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
            this.t_mc_Main = new System.Windows.Forms.MonthCalendar();
            this.t_lsb_Hour = new BRIRITOR.UStyle.ULoopScrollBox();
            this.t_lsb_Minute = new BRIRITOR.UStyle.ULoopScrollBox();
            this.t_btn_Cancel = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Enter = new BRIRITOR.UStyle.UButton(this.components);
            this.SuspendLayout();
            // 
            // t_mc_Main
            // 
            this.t_mc_Main.Location = new System.Drawing.Point(-1, -1);
            this.t_mc_Main.MaxSelectionCount = 1;
            this.t_mc_Main.Name = "t_mc_Main";
            this.t_mc_Main.TabIndex = 0;
            this.t_mc_Main.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.t_mc_Main_DateSelected);
            // 
            // t_lsb_Hour
            // 
            this.t_lsb_Hour.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_lsb_Hour.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_lsb_Hour.Location = new System.Drawing.Point(217, 0);
            this.t_lsb_Hour.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.t_lsb_Hour.Name = "t_lsb_Hour";
            this.t_lsb_Hour.SelectedRowColor = System.Drawing.Color.Empty;
            this.t_lsb_Hour.SelectedRowFont = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_lsb_Hour.Size = new System.Drawing.Size(60, 178);
            this.t_lsb_Hour.TabIndex = 1;
            // 
            // t_lsb_Minute
            // 
            this.t_lsb_Minute.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_lsb_Minute.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_lsb_Minute.Location = new System.Drawing.Point(276, 0);
            this.t_lsb_Minute.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.t_lsb_Minute.Name = "t_lsb_Minute";
            this.t_lsb_Minute.SelectedRowColor = System.Drawing.Color.Empty;
            this.t_lsb_Minute.SelectedRowFont = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_lsb_Minute.Size = new System.Drawing.Size(60, 178);
            this.t_lsb_Minute.TabIndex = 2;
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Cancel.Location = new System.Drawing.Point(265, 184);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(65, 20);
            this.t_btn_Cancel.TabIndex = 5;
            this.t_btn_Cancel.Text = "取消";
            this.t_btn_Cancel.UseVisualStyleBackColor = true;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // t_btn_Enter
            // 
            this.t_btn_Enter.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Enter.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Enter.Location = new System.Drawing.Point(194, 184);
            this.t_btn_Enter.Name = "t_btn_Enter";
            this.t_btn_Enter.Size = new System.Drawing.Size(65, 20);
            this.t_btn_Enter.TabIndex = 4;
            this.t_btn_Enter.Text = "确定";
            this.t_btn_Enter.UseVisualStyleBackColor = true;
            this.t_btn_Enter.Click += new System.EventHandler(this.t_btn_Enter_Click);
            // 
            // UDateTimePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_mc_Main);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_Enter);
            this.Controls.Add(this.t_lsb_Minute);
            this.Controls.Add(this.t_lsb_Hour);
            this.Name = "UDateTimePanel";
            this.Size = new System.Drawing.Size(336, 208);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MonthCalendar t_mc_Main;
        private ULoopScrollBox t_lsb_Hour;
        private ULoopScrollBox t_lsb_Minute;
        private UButton t_btn_Cancel;
        private UButton t_btn_Enter;
    }
}
