/*
 * Lets the user reorder and toggle the load configurations supplied by ConfigManger, shown in a
 * grid with an enable checkbox column and a display-name column. ConfigManger must be set before
 * the form loads, because loading binds the grid to its GetLoadConfigList result. The Up and Down
 * buttons swap ShowIndex with the neighbouring row and move the item within the bound list. OK
 * reads the list back from the grid, hands it to UpdateLocalConfig and closes with
 * DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BRIRITOR.CysaRel.Forms.BizBills.Group;
using BRIRITOR.CysaRel.Forms.Properties;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.GridEx;

namespace BRIRITOR.CysaRel.Forms.BizBills
{
    /// <summary>
    /// 界面配置选择
    /// </summary>
    internal partial class FrmPageSetting : UBaseForm
    {
        /// <summary>
        /// 配置管理类
        /// </summary>
        public BBizPanelManage ConfigManger { get; set; }

        /// <summary>
        /// Set only when OK is clicked; it stays null after Cancel, or if the grid's source is not
        /// a List&lt;MLoadConfig&gt;.
        /// </summary>
        public List<MLoadConfig> ConfigList { get; private set; }

        /// <summary>
        /// 创建实例
        /// </summary>
        public FrmPageSetting()
        {
            this.components = null;

            this.InitializeComponent();
        }

        #region - 事件 -

        /// <summary>
        /// “UColumnStyleManageForm”窗体的Load事件
        /// </summary>
        private void UColumnStyleForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Errors, such as ConfigManger not being set, appear in a message box and the form
                // stays open with an empty grid.
                this.BindGridStyle();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// “上移”的Click事件
        /// </summary>
        private void t_btn_Up_Click(object sender, EventArgs e)
        {
            try
            {
                this.MoveColumnIndex(true);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// “下移”的Click事件
        /// </summary>
        private void t_btn_Down_Click(object sender, EventArgs e)
        {
            try
            {
                this.MoveColumnIndex(false);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// “确定”的Click事件
        /// </summary>
        private void t_btn_OK_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The grid's source is the list that MoveColumnIndex reorders in place, so it
                // carries both the new order and the checkbox edits.
                this.ConfigList = this.t_dgvGrid.DataSource as List<MLoadConfig>;

                this.ConfigManger.UpdateLocalConfig(this.ConfigList);
                // Set before Close so the caller sees OK; Cancel only closes and keeps the default
                // result.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// “取消”的Click事件
        /// </summary>
        private void t_btn_Cancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region - 方法 -

        /// <summary>
        /// 移动列索引号
        /// </summary>
        /// <param name="isMoveUp">向上移动</param>
        private void MoveColumnIndex(bool isMoveUp)
        {

            // Assumes a current row exists and that each item's ShowIndex equals its row position.
            MLoadConfig colStyle = this.t_dgvGrid.CurrentRow.DataBoundItem as MLoadConfig;

            int oldIndex = colStyle.ShowIndex;
            int newIndex = isMoveUp ? oldIndex - 1 : oldIndex + 1;
            // With 5 rows, ShowIndex 4 cannot move down (4 < 4 is false) and ShowIndex 0 cannot
            // move up.
            bool canMove = (isMoveUp && oldIndex > 0) || (!isMoveUp && oldIndex < this.t_dgvGrid.RowCount - 1);

            if (canMove)
            {
                MLoadConfig neighbourStyle = this.t_dgvGrid.Rows[newIndex].DataBoundItem as MLoadConfig;
                // Moving up from index 2 sets this item to 1 and the neighbour to 2, then
                // reinserts this item at 1, so list order matches ShowIndex.
                colStyle.ShowIndex = newIndex;
                neighbourStyle.ShowIndex = oldIndex;
                List<MLoadConfig> dataList = this.t_dgvGrid.DataSource as List<MLoadConfig>;
                dataList.Remove(colStyle);
                dataList.Insert(newIndex, colStyle);
                // The list is edited directly, with no reset notification, so the two affected
                // rows are repainted by hand.
                this.t_dgvGrid.InvalidateRow(oldIndex);
                this.t_dgvGrid.InvalidateRow(newIndex);
                // Keeps the same column but follows the moved row, so repeated clicks keep moving
                // the same item.
                this.t_dgvGrid.CurrentCell = this.t_dgvGrid[this.t_dgvGrid.CurrentCell.ColumnIndex, newIndex];
                this.t_dgvGrid.CurrentCell.OwningRow.Selected = true;
            }
        }

        /// <summary>
        /// 绑定DataGridView样式
        /// </summary>
        private void BindGridStyle()
        {
            DataGridViewStyleConfig gridStyle = new DataGridViewStyleConfig();
            // Sorting is off so the displayed order is always the ShowIndex order kept by
            // MoveColumnIndex.
            gridStyle.EnableSort = false;

            gridStyle.EndColumnAutoSize = true;

            gridStyle.AddCheckBox($"启用", Resources.H_2121, 80, false, true, false, false);
            gridStyle.Add($"显示名称", Resources.H_2122, 175, true);

            gridStyle.BindSource = this.ConfigManger.GetLoadConfigList();

            // Needed so the checkbox column can be edited.
            this.t_dgvGrid.ReadOnly = false;

            this.t_dgvGrid.AllowUserToAddRows = false;
            this.t_dgvGrid.AllowUserToDeleteRows = false;
            this.t_dgvGrid.AllowUserToResizeColumns = false;
            this.t_dgvGrid.AllowUserToResizeRows = false;
            this.t_dgvGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.t_dgvGrid.BindGridStyle = gridStyle;
        }

        #endregion
    }

}
