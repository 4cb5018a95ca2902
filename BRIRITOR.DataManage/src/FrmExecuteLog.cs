/*
 * Shows execute-log records in a grid, filtered by log kind and time range. BeginLogQuery is the
 * one query path, used by both form load and the query button. It turns the radio buttons into a
 * LogTypes value and a date-filter SQL fragment for the configured database type, fetches records
 * through BackupLogManage, and binds them with a grid style that is built once and then reused.
 * Double-clicking a row opens a modal detail dialog for that record. Errors from loading, querying
 * and the detail view are shown through UMessageBox and not passed on.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using BRIRITOR.CysaRel.Forms;
using System.ServiceProcess;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Drawing.Drawing2D;
using BRIRITOR.UStyle;

using BRIRITOR.DataManage.Model;
using BRIRITOR.DataManage.Bll;
using BRIRITOR.UStyle.GridEx;

using BRIRITOR.Common.DBUtility;
using System.Transactions;


namespace BRIRITOR.DataManage
{
    //日志查询
    internal partial class FrmExecuteLog : UBaseForm
    {
        //表格绑定样式
        private DataGridViewStyleConfig m_BindStyle;

        //构造函数
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FrmExecuteLog()
        {
            base.CanResize = true;
            
            InitializeComponent();
        }

        //获取查询日志
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<MExecuteLog> GetQueryLogCollection()
        {

            // Stays All unless Backup or Recovery is checked; the three log-kind buttons share
            // uPanel1, and All starts checked.
            LogTypes eLogType = LogTypes.All;

            if (t_rdb_Backup.Checked)
                eLogType = LogTypes.Backup;
            else if (t_rdb_Recovery.Checked)
                eLogType = LogTypes.Recovery;
        

            string searchSql = string.Empty;


            // The date filter targets the RecordDate column, and the database type picks the SQL
            // dialect the filter is written in.
            string fieldName = DataDictionaryExecuteLog.RecordDate.Name;

            DatabaseTypes dbType = RunConfig.MainAppConfig.DbHelper.DatabaseType;


            // Week starts checked; any state other than Week or Month falls to the custom branch,
            // which passes both picker values as they stand.
            if(t_rdb_Week.Checked)
                searchSql = DateTimeScript.Instance.GetFilterSqlByWeek(dbType, fieldName);
            else if (t_rdb_Month.Checked)
                searchSql = DateTimeScript.Instance.GetFilterSqlByMonth(dbType, fieldName);
            else
                searchSql = DateTimeScript.Instance.GetFilterSqlByCustom(dbType, fieldName, t_dtp_Start.Value, t_dtp_End.Value);

            BackupLogManage bll = new BackupLogManage();
            List<MExecuteLog> executeLogArry = bll.GetExecuteLogs(eLogType, searchSql);

            return executeLogArry;
        }

        //创建绑定表格样式
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataGridViewStyleConfig CreateBindGridStyle()
        {
            DataGridViewStyleConfig style= new DataGridViewStyleConfig();
            style.ReadOnly = true;
            style.EnableSort = false;

            // Each column is keyed by a DataDictionaryExecuteLog field name; BeginLogQuery later
            // finds the DeviceName column by this same key.
            style.AddImage(DataDictionaryExecuteLog.LogType.Name, BRIRITOR.DataManage.Properties.Resources.H_204, 50);
            style.Add(DataDictionaryExecuteLog.RecordDate.Name, BRIRITOR.DataManage.Properties.Resources.H_201, 120);
            style.Add(DataDictionaryExecuteLog.DeviceName.Name, BRIRITOR.DataManage.Properties.Resources.H_202, 80);
            style.AddCheckBox(DataDictionaryExecuteLog.IsSucceed.Name, BRIRITOR.DataManage.Properties.Resources.H_206, 50, true, false);
            style.AddCheckBox(DataDictionaryExecuteLog.IsAutoExecute.Name, BRIRITOR.DataManage.Properties.Resources.H_207, 50,true,false);
            style.Add(DataDictionaryExecuteLog.Remark.Name, BRIRITOR.DataManage.Properties.Resources.H_203, 80);
         
   
            return style;
        }

        //开始日志查询
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BeginLogQuery()
        {
            List<MExecuteLog> executeLogArry = GetQueryLogCollection();

            // The style is built on the first query only; later queries swap in the new BindSource
            // and reassign BindGridStyle so the grid rebinds.
            if (m_BindStyle == null)
                m_BindStyle = CreateBindGridStyle();

            m_BindStyle.BindSource = executeLogArry;
            t_dgv_Log.BindGridStyle = m_BindStyle;


           // Must run after binding, because the DeviceName column exists only once the style is
           // applied; a failed lookup throws into the caller's catch.
           t_dgv_Log.Columns[DataDictionaryExecuteLog.DeviceName.Name].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        }

        //窗体载入
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FrmExecuteLog_Load(object sender, EventArgs e)
        {

            // The designer leaves both pickers at DateTime(0), so they are set to the current time
            // before the first query.
            t_dtp_Start.Value = DateTime.Now;
            t_dtp_End.Value = DateTime.Now;



            try
            {

                BeginLogQuery();

            }
            catch (Exception err)
            {
                UMessageBox.Exception(err);
            }
        }

        //点击查询
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void t_btn_Query_Click(object sender, EventArgs e)
        {

    

            try
            {

                BeginLogQuery();
               
            }
            catch (Exception err)
            {
                UMessageBox.Exception(err);
            }
        }

        //自定义时间单选框选中状态改变
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void t_rdb_Custom_CheckedChanged(object sender, EventArgs e)
        {
            // The pickers can be edited only while Custom is selected; the designer starts them
            // disabled.
            t_dtp_Start.Enabled = t_rdb_Custom.Checked;
            t_dtp_End.Enabled = t_rdb_Custom.Checked;

         
        }

        //双击查看日志详细
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void t_dgv_Log_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Negative indices come from double-clicks on header cells, which have no record to
            // show.
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
                return;

            if (t_dgv_Log.CurrentRow == null)
                return;

            try
            {

                // The as-cast gives null for a row not bound to an MExecuteLog, and then no dialog
                // opens.
                MExecuteLog executeLog = t_dgv_Log.CurrentRow.DataBoundItem as MExecuteLog;

                if (executeLog == null)
                    return;

                FrmDetailLog frmDetailLog = new FrmDetailLog();
                frmDetailLog.LoadData(executeLog);
                // Modal, so the log grid is blocked until the detail dialog closes.
                frmDetailLog.ShowDialog();

            }
            catch (Exception err)
            {
                UMessageBox.Exception(err);
            }
        }
    }
}
