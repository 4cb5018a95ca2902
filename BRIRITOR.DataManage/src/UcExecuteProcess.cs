/*
 * Runs a full backup, automatic backup or recovery through a FlowEntrance object, then shows its
 * progress and outcome. Each Begin method sets IsRunning, brings the progress panel forward,
 * clears the log text box and starts a fresh log buffer before handing off to the flow manager.
 * The flow manager's log and completion events are handled by marshalling onto the UI thread with
 * Invoke, updating labels and clearing IsRunning. Each completion handler then re-raises its
 * result to this control's own subscribers. The log gathered during a run feeds the Detail dialog
 * and, when a backup fails, an error file.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

using BRIRITOR.UStyle;
using BRIRITOR.DataManage.Bll;
using BRIRITOR.DataManage.Model;

namespace BRIRITOR.DataManage.ExecPanel
{
    internal partial class UcExecuteProcess : UserControl
    {
        /// <summary>
        /// Raised by the completion handler after its Invoke returns, so subscribers run after the
        /// result labels are set; they still get the result if the control is not yet created.
        /// </summary>
        public event BackupEventHandle AfterBackupComplated;
        public event RecoveryEventHandle AfterRecoveryComplated;

        /// <summary>
        /// Each control owns its own flow manager and subscribes to its events once, here.
        /// </summary>
        public UcExecuteProcess()
        {
            InitializeComponent();

            m_FlowManager = new FlowEntrance();
            m_FlowManager.AfterCreateLog += new LogTextEventHandle(m_FlowManager_AfterCreateLog);
            m_FlowManager.AfterBackupComplated += new BackupEventHandle(m_FlowManager_AfterComplated);
            m_FlowManager.AfterRecoveryComplated += new RecoveryEventHandle(m_FlowManager_AfterRecoveryComplated);
            
            // Overrides the designer's FixedSingle border at runtime.
            t_pp_Process.BorderStyle = BorderStyle.None; 
        }

        private FlowEntrance m_FlowManager;
        /// <summary>
        /// Replaced by each Begin method, so each run's log starts empty. It is null until a run
        /// begins, and both the log handler and the Detail button append to or read it.
        /// </summary>
        private StringBuilder m_LogRecord;

        #region 事件

        private void t_lbl_Path_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A backup that succeeds with no local path leaves this empty, so clicking the link
            // does nothing.
            if (string.IsNullOrEmpty(t_lbl_Path.Text)) return;
            try
            {
                // Quotes are stripped and the path is re-wrapped so it stays one argument:
                // C:\b\x.bak becomes /select,"C:\b\x.bak", which opens Explorer with that file
                // highlighted.
                string arguments = string.Format("/select,\"{0}\"", t_lbl_Path.Text.Replace("\"", string.Empty));
                ProcessStartInfo info = new ProcessStartInfo("explorer.exe", arguments);
                Process.Start(info);
            }
            catch (Exception ex) { UMessageBox.Exception(ex); }
        }

        private void t_btn_Return_Click(object sender, EventArgs e)
        {
            // Only hides the control; labels and the log buffer keep the last run's values.
            this.Hide();
        }

        private void t_btn_Detail_Click(object sender, EventArgs e)
        {
            try
            {
                // Shows the whole log of the most recent run in a modal dialog.
                FrmDetailLog frm = new FrmDetailLog();
                frm.LoadData(m_LogRecord.ToString());
                frm.ShowDialog();
            }
            catch (Exception ex) { UMessageBox.Exception(ex);  }
        }

        /// <summary>
        /// 获取备份流程写入的记录
        /// </summary>
        private void m_FlowManager_AfterCreateLog(string msg, BizLogTypes myType)
        {
            // Without a created handle Invoke cannot be used, so such messages are dropped and
            // never reach m_LogRecord.
            if (this.Created)
                this.Invoke((Common.AnonymityEventHandle)(delegate()
                    {
                        try
                        {
                            // Title messages only replace the progress title and are not logged.
                            // Other messages are appended, scrolled to the end and recorded.
                            if (myType == BizLogTypes.Title)
                                t_pp_Process.Title = msg.Trim();
                            else
                            {
                                t_txt_Process.AppendText(msg);
                                t_txt_Process.Select(t_txt_Process.TextLength, 0);
                                t_txt_Process.ScrollToCaret();
                                m_LogRecord.Append(msg);
                            }
                        }
                        catch (Exception ex) { UMessageBox.Exception(ex); }
                    }));
        }

        /// <summary>
        /// 备份完成
        /// </summary>
        private void m_FlowManager_AfterComplated(MBackupResult sender)
        {
            // Same Created guard as the log handler. The outward event below is raised even when
            // this block is skipped.
            if (this.Created)
                this.Invoke((Common.AnonymityEventHandle)(delegate()
                    {
                        try
                        {
                            // The result panel is raised above the process panel. The backup panel
                            // is then raised above the recovery panel, which sits at the same
                            // location.
                            t_pl_Result.BringToFront();
                            t_pl_BackupResult.BringToFront();

                            t_lbl_BackupType.Text = sender.Title;
                            switch (sender.Result)
                            {
                                // Failure shows the exception message and saves the full log to
                                // disk.
                                case ExecuteResults.Failed:
                                    t_lbl_Result.Text = sender.ExceInfo.Message;
                                    t_lbl_Image.Image = Properties.Resources.Fail;
                                    WriteErrorFile();
                                    break;

                                case ExecuteResults.Success:
                                    // The success text depends on whether the backup produced a
                                    // local path.
                                    if (string.IsNullOrEmpty(sender.LocalPath))
                                        t_lbl_Result.Text = Properties.Resources.H_015;
                                    else
                                        t_lbl_Result.Text = Properties.Resources.H_007;
                                    t_lbl_Path.Text = sender.LocalPath;
                                    t_lbl_Time.Text = sender.Detail.BackupTime;
                                    t_lbl_Image.Image = Properties.Resources.Success;
                                    break;

                                // Other results only clear the text; the image and detail labels
                                // keep the values from the previous run.
                                default:
                                    t_lbl_Result.Text = string.Empty;
                                    break;
                            }        
                        }
                        catch (Exception ex) { UMessageBox.Exception(ex); }
                        // Placed after the try/catch, so a display error still ends the running
                        // state.
                        this.IsRunning = false;
                    }));

            if (AfterBackupComplated != null) AfterBackupComplated(sender);
        }

        private void WriteErrorFile()
        {
            // Logs go to an ErrorLog folder under the application base directory, which is created
            // when missing.
            string logPath = AppDomain.CurrentDomain.BaseDirectory + "ErrorLog";
            if (!System.IO.Directory.Exists(logPath))
                System.IO.Directory.CreateDirectory(logPath);

            // The file is named by the flow manager's log id, and WriteAllText replaces any file
            // with the same id.
            string logFile = string.Format(@"{0}\{1}.log", logPath, m_FlowManager.GetLogId());
            System.IO.File.WriteAllText(logFile, m_LogRecord.ToString());
        }

        /// <summary>
        /// 恢复完成
        /// </summary>
        private void m_FlowManager_AfterRecoveryComplated(MRecoveryResult sender)
        {
            if (this.Created)
                this.Invoke((Common.AnonymityEventHandle)(delegate()
                {
                    try
                    {
                        t_pl_Result.BringToFront();
                        t_pl_RecoveryResult.BringToFront();

                        t_lbl_RecoverySource.Text = sender.Title;
                        // Only the file name of the backup path is shown.
                        t_lbl_RecoveryFile.Text = Common.IO.FileInfo.GetFileName(sender.Detail.BackupFilePath);
                        t_lbl_RecoveryRange.Text = sender.Detail.RangeDescrible;
                        t_lbl_RecoveryMode.Text = sender.Detail.RecoveryDescrible;

                        // Failure is decided by whether ExceInfo is set, not by Result. With no
                        // exception the success image is shown, and Result only picks between two
                        // messages.
                        if (sender.ExceInfo != null)
                        {
                            t_lbl_Image.Image = Properties.Resources.Fail;
                            t_lbl_Result.Text = sender.ExceInfo.Message;
                            t_lbl_RecoveryTime.Text = "";
                        }
                        else
                        {
                            t_lbl_Image.Image = Properties.Resources.Success;
                            if (sender.Result == BRIRITOR.DataManage.Model.ExecuteResults.Success)
                                t_lbl_Result.Text = BRIRITOR.DataManage.Properties.Resources.H_019;
                            else
                                t_lbl_Result.Text = BRIRITOR.DataManage.Properties.Resources.H_031;
                                
                            t_lbl_RecoveryTime.Text = sender.TotalTime;
                        }
                    }
                    catch (Exception ex) { UMessageBox.Exception(ex); }
                    this.IsRunning = false;
                }));

            if (AfterRecoveryComplated != null)
                AfterRecoveryComplated(sender);
        }

        /// <summary>
        /// Passed to the flow manager as its error callback. It shows the exception on the UI
        /// thread and drops it when the control is not created.
        /// </summary>
        private void ShowExceptionBox(Exception ex)
        {
            if (this.Created)
                this.Invoke((Common.AnonymityEventHandle)(delegate()
                    {
                        UMessageBox.Exception(ex);
                    }));
        }
        #endregion

        #region Method

        /// <summary>
        /// True from a Begin call until a completion handler finishes inside Invoke.
        /// </summary>
        public bool IsRunning{get; private set;}


        /// <summary>
        /// A null config, or a local backup with no path, throws before any state or UI changes.
        /// </summary>
        public void BeginBackup(MBackupConfig myConfig)
        {
            if (myConfig == null)
                throw new DataManageException(Common.ExceptionType.Business, BRIRITOR.DataManage.Properties.Resources.H_028);
            if (!myConfig.IsRemoteBackup && string.IsNullOrEmpty(myConfig.LocalBackupPath))
                throw new DataManageException(Common.ExceptionType.Business, BRIRITOR.DataManage.Properties.Resources.H_029);

            this.IsRunning = true;
            t_pp_Process.Visible = true;
            t_pl_Process.BringToFront();
            t_txt_Process.Text = string.Empty;

            m_LogRecord = new StringBuilder(1024);

            m_FlowManager.BeginFullBackup(myConfig, ShowExceptionBox);
        }

        /// <summary>
        /// Takes no config and checks nothing; otherwise it does the same setup as BeginBackup
        /// before starting the automatic flow.
        /// </summary>
        public void BegionAutoBackup()
        {
            t_pp_Process.Visible = true;
            this.IsRunning = true;
            t_pl_Process.BringToFront();
            t_txt_Process.Text = string.Empty;
            m_LogRecord = new StringBuilder(1024);
            m_FlowManager.BeginAutoBackup(ShowExceptionBox);
        }

        /// <summary>
        /// Only a null config is rejected here.
        /// </summary>
        public void BeginRecovery(MRecoveryConfig myConfig)
        {
            if (myConfig == null)
                throw new DataManageException(Common.ExceptionType.Business, BRIRITOR.DataManage.Properties.Resources.H_028);

            this.IsRunning = true;
            t_pp_Process.Visible = true;
            t_pl_Process.BringToFront();
            t_txt_Process.Text = string.Empty;

            m_LogRecord = new StringBuilder(1024);

            m_FlowManager.BeginRecovery(myConfig, ShowExceptionBox);
        }
        #endregion
    }
}
