/*
 * Shows a single log entry as read-only text. LoadData(MExecuteLog) fills backup or recovery
 * entries into resource format templates, and LoadData(string) shows raw text. When shown, the
 * form focuses the box and clears its selection.
 */
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.Common.IO;
using BRIRITOR.DataManage.Model;
using BRIRITOR.DataManage.Properties;

using System;

using System.Windows.Forms;

namespace BRIRITOR.DataManage
{
    /// <summary>
    /// 日志详情
    /// </summary>
    internal partial class FrmDetailLog : BRIRITOR.UStyle.UBaseForm
    {
        public FrmDetailLog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 数据加载
        /// </summary>
        /// <param name="model"></param>
        public void LoadData(MExecuteLog model)
        {
            // A null entry is rejected instead of leaving the box empty.
            if (model == null)
                throw new DataManageException(Common.ExceptionType.ParameterException, "不允许为空");

            // The remote and manual flags share the same pair of yes/no resource texts.
            string myExecuteRestly = model.IsException ? Resources.H_209 : Resources.H_208;
            string myBackupFor = model.IsRemote ? Resources.H_210 : Resources.H_211;
            // Log types other than backup and recovery leave the text box unchanged.
            if (model.LogType == LogTypes.Backup)
            {
                string myIsHand = model.IsHand ? Resources.H_210 : Resources.H_211;
                this.t_txt_Content.Text = string.Format(Resources.H_006, model.LogTypeName, myExecuteRestly, myBackupFor, myIsHand, model.BackupTypeName,  model.ExtendParams,model.CloudAccount, model.CreateDate.ToString(), model.TotalTime, model.Detail);
            }
            else if (model.LogType == LogTypes.Recovery)
            {
                // Recovery details are stored serialized in ExtendParams; a missing or wrongly
                // typed result is replaced by an empty config so the template is still filled.
                MRecoveryConfig cfg = Common.IO.Serializer.DeserializeObject(model.ExtendParams) as MRecoveryConfig;
                if (cfg == null) cfg = new MRecoveryConfig();
                string myBackupFile = FileInfo.GetFileName(cfg.BackupFilePath);

                this.t_txt_Content.Text = string.Format(Resources.H_021, model.LogTypeName, myExecuteRestly, myBackupFor, myBackupFile, cfg.RangeDescrible, cfg.RecoveryDescrible, model.CloudAccount, model.CreateDate.ToString(), model.TotalTime, model.Detail);
            }
        }

        /// <summary>
        /// 数据加载
        /// </summary>
        /// <param name="msg"></param>
        public void LoadData(string msg)
        {
            this.t_txt_Content.Text = msg;
        }

        #region  [ 文件事件 ]  
        private void FrmDetailLog_Shown(object sender, EventArgs e)
        {
            this.t_txt_Content.Focus();
            // Focusing the box can select its text, so the selection is cleared to keep it
            // unhighlighted.
            this.t_txt_Content.SelectionLength = 0;
        }
        #endregion
    }
}
