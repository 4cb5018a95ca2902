/*
 * Dialog that adds or edits one MUserCode. The caller sets CurrentParam, CurrentStyle, IsAddCode,
 * IsReadOnly and, for edits, EditUserCode before showing it, because Load reads all of them. Load
 * builds one label and editor row per column in CurrentStyle.Items and tags each editor with its
 * column index. OK copies each tagged editor's text back through SetCode at that index, saves the
 * record through BBaseCodeManage and closes with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.CysaRel.PlugIn;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.CysaRel.Forms.BaseData
{
    /// <summary>
    /// 基础编码维护窗口
    /// </summary>
    internal partial class FrmUserCode : UBaseForm
    {
        /// <summary>
        /// Created once per form; only the OK handler uses it to save the record.
        /// </summary>
        private BBaseCodeManage m_UpdateManager;

        public FrmUserCode()
        {
            InitializeComponent();
            m_UpdateManager = new BBaseCodeManage();
        }

        /// <summary>
        /// 当前活动编码参数
        /// </summary>
        public MCodeTreeParam CurrentParam { get; set; }

        /// <summary>
        /// 当前编码表格样式
        /// </summary>
        public DataGridViewStyleConfig CurrentStyle { get; set; }

        /// <summary>
        /// 是否增加编码,否则编辑编码
        /// </summary>
        public bool IsAddCode { get; set; }

        /// <summary>
        /// 编辑的用户编码
        /// </summary>
        public MUserCode EditUserCode { get; set; }

        /// <summary>
        /// 是否只读方式维护
        /// </summary>
        public bool IsReadOnly { get; set; }

        private void FrmUserCode_Load(object sender, EventArgs e)
        {
            if (this.DesignMode) return;

            try
            {
                // In read-only mode OK is disabled so nothing can be saved; InitBindControl also
                // makes the editors read-only.
                if (IsReadOnly)
                {
                    this.t_btn_OK.Enabled = false;
                    this.Text = Properties.Resources.H_2168;
                }
                else
                {
                    this.Text = IsAddCode == true ? Properties.Resources.H_2018 : Properties.Resources.H_2019;
                }

                t_grp_BaseInfo.Text = CurrentParam.CodeName;
                t_tlp_BaseInfo.ColumnCount = 2;
                // Each style item takes one whole row, with the label in column 0 and the editor
                // in column 1. For example, 5 items give 5 rows, a panel 135 high and a form 265
                // high.
                t_tlp_BaseInfo.RowCount = CurrentStyle.Items.Count;
                t_tlp_BaseInfo.Height = 27 * t_tlp_BaseInfo.RowCount;
                this.Height = t_tlp_BaseInfo.Height + 130;
                // Runs after ColumnCount and RowCount are set, because it places controls by row
                // and column.
                InitBindControl();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_btn_OK_Click(object sender, EventArgs e)
        {
            try
            {
                // Returning here leaves the dialog open so the user can fill in the missing
                // values.
                if (t_tlp_BaseInfo.IsEmptyValue(false)) return;

                // Add mode builds a new record with a fresh UUID, the current code type and the
                // current user. Edit mode changes the caller's EditUserCode object in place.
                if (IsAddCode == true)
                {
                    EditUserCode = new MUserCode(true);
                    EditUserCode.UUID = LocalCodeManage.CreateUUID();
                    EditUserCode.CodeType = CurrentParam.CodeType;
                    EditUserCode.UserSign = UserLocalConfig.GetCurrentBaseDataUserId();
                }

                foreach (Control vCtrl in t_tlp_BaseInfo.Controls)
                {
                    // Labels have no Tag, so only editors are copied.
                    if (vCtrl.Tag == null) continue;
                    int vColIndex = Convert.ToInt32(vCtrl.Tag);
                    EditUserCode.SetCode(vColIndex, vCtrl.Text);
                }

                // The dialog closes only if the update succeeds; an exception shows a message and
                // the dialog stays open.
                m_UpdateManager.UpdateUserBaseData(EditUserCode);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #region 附属方法

        /// <summary>
        /// 初始化绑定控件
        /// </summary>
        private void InitBindControl()
        {
            int vRow = 0;
            int vColIndex = 0;
            for (int i = 0; i < CurrentStyle.Items.Count; i++)
            {
                DataGridViewColumn vColumn = CurrentStyle.Items[i];
                // Starts a new row once both columns of the current row are used.
                if (vColIndex == t_tlp_BaseInfo.ColumnCount)
                {
                    vRow++;
                    vColIndex = 0;
                }

                ULabel vLabel = new ULabel();
                vLabel.Text = vColumn.HeaderText;
                vLabel.Dock = DockStyle.Fill;
                vLabel.TextAlign = ContentAlignment.MiddleRight;
                vLabel.AutoSize = true;
                t_tlp_BaseInfo.Controls.Add(vLabel, vColIndex, vRow);
                vColIndex++;
                Control vControl = CreateControl(vColumn, i);
                if (vControl == null)
                {
                    // Leaves the editor cell empty, so the next item still starts on a new row.
                    vColIndex++;
                    continue;
                }
                // The Tag holds the index into CurrentStyle.Items; GetCode and SetCode use the
                // same index.
                vControl.Tag = i;
                vControl.Dock = DockStyle.Fill;
                t_tlp_BaseInfo.Controls.Add(vControl, vColIndex, vRow);
                vColIndex++;
                IUStyleText vStyleText = vControl as IUStyleText;
                if (vStyleText != null) vStyleText.ReadOnly = IsReadOnly;
            }
        }

        /// <summary>
        /// 创建控件
        /// </summary>
        /// <param name="myColumn"></param>
        /// <param name="myIndex"></param>
        /// <returns></returns>
        private Control CreateControl(DataGridViewColumn myColumn, int myIndex)
        {
            // Only text-box cell types get an editor; any other type returns null and shows just
            // the label.
            switch (myColumn.CellType.Name)
            {
                case "DataGridViewTextBoxCell":
                    {
                        UTextBox vUCodeEntering = new UTextBox();
                        // In edit mode the box is filled with the record's current value for that
                        // column.
                        if (IsAddCode == false)
                            vUCodeEntering.Text = EditUserCode.GetCode(myIndex);

                        // The first two columns, indexes 0 and 1, are set as required input.
                        if (myIndex < 2)
                            vUCodeEntering.MustInput = true;
                        return vUCodeEntering;
                    }
            }
            return null;
        }
        #endregion      
    }
}
