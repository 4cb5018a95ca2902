/*
 * Shows a modal picker that lets the user choose one account from the list returned by
 * BUserManage.GetUnauthorizedUsers and hands that record back through CurrentRow. On load, the
 * list is bound to a drop-down grid that shows code and name and hides the id. Picking a record
 * fills the read-only department box. Confirming stores the record, sets DialogResult to OK and
 * closes. Cancelling closes without touching CurrentRow, so callers should read it only after an
 * OK result.
 */
namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using BRIRITOR.CysaRel.Forms;
    using BRIRITOR.UStyle;
    using BRIRITOR.CysaRel.AuthInfo;
    using BRIRITOR.CysaRel.Manage.Properties;
    using BRIRITOR.UStyle.GridEx;
    using BRIRITOR.UStyle.ControlEx;
    using BRIRITOR.UStyle.Model;

    /// <summary>
    /// 添加用户的弹出页面
    /// </summary>
    internal class FrmUserSelect : UBaseForm
    {
        #region 字段定义

        /// <summary>
        /// Owns the designer-created controls, which are passed this container in
        /// InitializeComponent and released in Dispose.
        /// </summary>
        private IContainer components = null;
        private UGroupBox uGroupBox1;
        private UComboBoxGrid t_cmb_User;
        private ULabel uLabel1;
        private ULabel uLabel2;
        private UTextBox t_txt_Department;
        private UButton t_btn_Enter;
        private UButton t_btn_Cancel;

        #endregion

        #region 属性定义

        /// <summary>
        /// 当前行（内容为选择的记录）
        /// </summary>
        public MUserDefine CurrentRow
        {
            get;
            // Only the Enter handler assigns this, so it stays null until a record is confirmed.
            private set;
        }
        #endregion

        #region 构造函数
        public FrmUserSelect()
        {
            InitializeComponent();
        }
        #endregion

        #region 绑定事件

        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void t_btn_Enter_Click(object sender, EventArgs e)
        {
            try
            {
                // If the combo reports no value, the dialog stays open and CurrentRow keeps its
                // previous value.
                if (t_cmb_User.IsEmptyValue(false))
                {
                    return;
                }

                // The as cast yields null, not an exception, if the selected record is not an
                // MUserDefine.
                CurrentRow = t_cmb_User.SelectedRecord as MUserDefine;
                // A ShowDialog caller sees OK only through this path, because the cancel button is
                // set to Cancel.
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void FrmUserSelect_Load(object sender, EventArgs e)
        {
            try
            {
                BUserManage u = new BUserManage();
                BindingList<MUserDefine> source = u.GetUnauthorizedUsers();

                DataGridViewStyleConfig grid = new DataGridViewStyleConfig();
                grid.Add("UserCode", Resources.H_234, 120);
                grid.Add("UserName", Resources.H_235, 120);
                // UserId is bound but not displayed, because it is the combo's ValueMember set
                // below.
                grid.AddHide("UserId");
                grid.BindSource = source;

                t_cmb_User.DisplayMember = "UserCode";
                t_cmb_User.ValueMember = "UserId";
                // DisplayMember and ValueMember are set before the grid style, and the designer
                // left all three null.
                t_cmb_User.DropGridStyle = grid;

            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_cmb_User_AfterSelectedRecord(object sender, EventArgs e)
        {
            try
            {
                MUserDefine user = t_cmb_User.SelectedRecord as MUserDefine;

                // This handler may fire with nothing selected, so the department box then keeps
                // its last text.
                if (user == null)
                {
                    return;
                }

                t_txt_Department.Text = user.DepartmentName;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        #endregion

        #region 窗体设计

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">是否释放托管资源</param>
        protected override void Dispose(bool disposing)
        {
            // Child controls are released only on an explicit dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            TextDisplayFormat textDisplayFormat1 = new TextDisplayFormat();
            TextSearchFormat textSearchFormat1 = new TextSearchFormat();
            CustomSearch customSearch1 = new CustomSearch();
            this.uGroupBox1 = new UGroupBox(this.components);
            this.t_txt_Department = new UTextBox(this.components);
            this.uLabel2 = new ULabel(this.components);
            this.t_cmb_User = new UComboBoxGrid(this.components);
            this.uLabel1 = new ULabel(this.components);
            this.t_btn_Enter = new UButton(this.components);
            this.t_btn_Cancel = new UButton(this.components);
            this.uGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uGroupBox1
            // 
            this.uGroupBox1.CaptionTextFont = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uGroupBox1.Controls.Add(this.t_txt_Department);
            this.uGroupBox1.Controls.Add(this.uLabel2);
            this.uGroupBox1.Controls.Add(this.t_cmb_User);
            this.uGroupBox1.Controls.Add(this.uLabel1);
            this.uGroupBox1.DrawType = UGroupBoxDrawTypes.LineBorder;
            this.uGroupBox1.Location = new System.Drawing.Point(9, 41);
            this.uGroupBox1.Name = "uGroupBox1";
            this.uGroupBox1.Size = new System.Drawing.Size(342, 93);
            this.uGroupBox1.TabIndex = 0;
            this.uGroupBox1.TabStop = false;
            this.uGroupBox1.Text = "";
            // 
            // t_txt_Department
            // 
            this.t_txt_Department.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_Department.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Department.DoubleByteControlMode = DoubleByteControlModes.None;
            this.t_txt_Department.Location = new System.Drawing.Point(79, 46);
            this.t_txt_Department.Name = "t_txt_Department";
            this.t_txt_Department.ReadOnly = true;
            this.t_txt_Department.Size = new System.Drawing.Size(235, 21);
            this.t_txt_Department.TabIndex = 3;
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(20, 48);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new System.Drawing.Size(53, 12);
            this.uLabel2.TabIndex = 2;
            this.uLabel2.Text = "";
            // 
            // t_cmb_User
            // 
            this.t_cmb_User.BackColor = System.Drawing.Color.FromArgb(205, 235, 205);
            this.t_cmb_User.DisplayMember = null;
            this.t_cmb_User.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.t_cmb_User.DropGridStyle = null;
            this.t_cmb_User.ExContainerLocation = ExContainerLocations.Bottom;
            this.t_cmb_User.ExtendContainer = null;
            this.t_cmb_User.FormattingEnabled = true;
            this.t_cmb_User.Location = new System.Drawing.Point(79, 20);
            this.t_cmb_User.MaxLength = 32767;
            this.t_cmb_User.MustInput = true;
            this.t_cmb_User.Name = "t_cmb_User";
            this.t_cmb_User.Size = new System.Drawing.Size(235, 20);
            this.t_cmb_User.TabIndex = 1;
            textDisplayFormat1.EndChar = ' ';
            textDisplayFormat1.FormatString = null;
            textDisplayFormat1.StartChar = ' ';
            this.t_cmb_User.TextDisplayFormat = textDisplayFormat1;
            customSearch1.IncludeSearchFields = null;
            customSearch1.LeftIncludeSearchFields = null;
            textSearchFormat1.CustomSearchMode = customSearch1;
            textSearchFormat1.SearchFields = null;
            textSearchFormat1.TextSearchMode = TextSearchModes.Include;
            this.t_cmb_User.TextSearchFormat = textSearchFormat1;
            this.t_cmb_User.ValueMember = null;
            this.t_cmb_User.AfterSelectedRecord += new System.EventHandler(this.t_cmb_User_AfterSelectedRecord);
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(20, 23);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(53, 12);
            this.uLabel1.TabIndex = 0;
            this.uLabel1.Text = "";
            // 
            // t_btn_Enter
            // 
            this.t_btn_Enter.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Enter.Location = new System.Drawing.Point(195, 140);
            this.t_btn_Enter.Name = "t_btn_Enter";
            this.t_btn_Enter.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Enter.TabIndex = 1;
            this.t_btn_Enter.Text = "";
            this.t_btn_Enter.UseVisualStyleBackColor = false;
            this.t_btn_Enter.Click += new System.EventHandler(this.t_btn_Enter_Click);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.t_btn_Cancel.Location = new System.Drawing.Point(276, 140);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Cancel.TabIndex = 2;
            this.t_btn_Cancel.Text = "";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // FrmUserSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.t_btn_Cancel;
            this.ClientSize = new System.Drawing.Size(360, 178);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_Enter);
            this.Controls.Add(this.uGroupBox1);
            this.Name = "FrmUserSelect";
            this.Text = "";
            this.Load += new System.EventHandler(this.FrmUserSelect_Load);
            this.uGroupBox1.ResumeLayout(false);
            this.uGroupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
