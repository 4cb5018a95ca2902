/*
 * Dialog that edits a UPaginationOption object supplied by the caller. On load, it copies the load
 * mode, statistics choice and the two record limits into the radio buttons and number boxes. On
 * OK, it writes them back into that same object and returns DialogResult.OK. OptionParam must be
 * set before the form loads. Cancel leaves the object untouched.
 */
using System;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.UStyle;

namespace BRIRITOR.UStyle.PaginationEx
{
    /// <summary>
    /// 分页参数选项窗口。
    /// </summary>
    internal partial class UPaginationOptionForm : UBaseForm
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        public UPaginationOptionForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 分页参数选项。
        /// </summary>
        internal UPaginationOption OptionParam { get; set; }

        /// <summary>
        /// 显示 统计方式 设置区域。
        /// </summary>
        public bool ShowStatisticsConfig { get; set; }

        private void UPaginationOptionForm_Load(object sender, EventArgs e)
        {
            // This is checked before any other step, since every later line dereferences
            // OptionParam.
            if (OptionParam == null) throw new UStyleException(ExceptionType.DevelopError, "参数定义为空！");

            // The statistics group is hidden unless the caller sets ShowStatisticsConfig, yet its
            // radio choice is still saved on OK.
            t_gb_Statistics.Visible = ShowStatisticsConfig;

            // A DataLoadMode outside these three cases checks no button, and OK then saves
            // TopRecord through its final else.
            switch (OptionParam.DataLoadMode)
            {
                case DataLoadModes.AllRecord:
                    t_ra_AllRecord.Checked = true;
                    break;
                case DataLoadModes.Pagination:
                    t_ra_Pagination.Checked = true;
                    break;
                case DataLoadModes.TopRecord:
                    t_ra_TopRecord.Checked = true;
                    break;
            }

            if (OptionParam.StatisticsCurrentPage)
                t_ra_StatistCurrent.Checked = true;
            else
                t_ra_StatistAll.Checked = true;

            t_num_TopMaxRecord.Value = OptionParam.TopMaxRecord;
            t_num_PageMaxRecord.Value = OptionParam.PageMaxRecord;

            t_btn_OK.Focus();
        }

        /// <summary>
        /// Entering either number box checks its matching mode, so editing a limit also selects
        /// that mode.
        /// </summary>
        private void t_num_TopMaxRecord_Enter(object sender, EventArgs e)
        {
            t_ra_TopRecord.Checked = true;
        }

        private void t_num_PageMaxRecord_Enter(object sender, EventArgs e)
        {
            t_ra_Pagination.Checked = true;
        }

        private void t_btn_OK_Click(object sender, EventArgs e)
        {
            if (t_ra_AllRecord.Checked)
                OptionParam.DataLoadMode = DataLoadModes.AllRecord;
            else if (t_ra_Pagination.Checked)
                OptionParam.DataLoadMode = DataLoadModes.Pagination;
            else
                OptionParam.DataLoadMode = DataLoadModes.TopRecord;

            // Both limits are saved whatever mode is chosen.
            OptionParam.TopMaxRecord = Convert.ToInt32(t_num_TopMaxRecord.Value);
            OptionParam.PageMaxRecord = Convert.ToInt32(t_num_PageMaxRecord.Value);
            OptionParam.StatisticsCurrentPage = t_ra_StatistCurrent.Checked;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
