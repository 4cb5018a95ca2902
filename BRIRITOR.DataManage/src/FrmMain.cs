/*
 * Main window of the backup program; it overrides base-form hooks that supply the "more" menu
 * button, decide whether closing needs confirmation and decide whether the window is shown.
 * Outside normal start mode the window stays hidden and the manage panel runs a silent backup. The
 * panel's backup-completed event then decides whether to close at once or show a tray hint and
 * close after a wait. The menu items open modal dialogs, and Ctrl+Alt+U ends a recovery after
 * confirmation.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRIRITOR.UStyle;
using BRIRITOR.DataManage.Bll;
using BRIRITOR.CysaRel.Manage.MainForm;
using BRIRITOR.DataManage.Properties;
using BRIRITOR.DataManage.Model;
using System.Threading;
using BRIRITOR.Common;

namespace BRIRITOR.DataManage
{
    /// <summary>
    /// 主窗口
    /// </summary>
    internal partial class FrmMain : FrmConciseBase
    {
        /// <summary>
        /// 加载主窗口
        /// </summary>
        public FrmMain()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent because the panel field is only created there.
            this.t_mp_BizOperate.AfterBackupComplated += new BackupEventHandle(t_mp_BizOperate_AfterBackupComplated);
        }

        /// <summary>
        /// 读取功能按钮
        /// </summary>
        /// <returns></returns>
        protected override List<MFunctionButton> ReadFunctionButtons()
        {
            // The single "more" function button carries the context menu built in the designer.
            List<MFunctionButton> btns = new List<MFunctionButton>
            {
                new MFunctionButton(FunctionTypes.MENU_MORE,this.t_cms_More)
            };
            return btns;
        }

        /// <summary>
        /// 显示关闭询问框
        /// </summary>
        /// <returns></returns>
        protected override bool ShowCloseAskBox()
        {
            bool bRet = false;
            // Closing needs no question while the panel reports no running operation; otherwise it
            // closes only when the user answers Yes.
            bRet = !this.t_mp_BizOperate.IsRunning();
            if (!bRet)
            {
                DialogResult res = UMessageBox.Ask(Resources.H_276);
                if (res == System.Windows.Forms.DialogResult.Yes)
                    bRet = true;
            }
            return bRet;
        }
        
        /// <summary>
        /// 显示主窗口
        /// </summary>
        /// <returns>通过参数启动时不显示主窗口</returns>
        protected override bool IsShowMainForm()
        {
            // Normal start shows the window and its taskbar entry; any other mode starts a silent
            // backup and returns false so the main window is not shown.
            if (RunConfig.StartMode == StartModes.Normal)
            {
                this.ShowInTaskbar = true;
                return true;
            }
            else
            {
                this.t_mp_BizOperate.SlientBackup();
                return false;
            }
        }

        /// <summary>
        /// 备份操作完成之后事件
        /// </summary>
        /// <param name="sender"></param>
        private void t_mp_BizOperate_AfterBackupComplated(MBackupResult sender)
        {
            // If the window is visible and fully opaque, it is left open and the result causes no
            // automatic close.
            if (this.Visible && this.Opacity == 1)
                return;
            switch (sender.Result)
            {
                case ExecuteResults.Completed://无需备份
                case ExecuteResults.Success://成功
                    CloseForm();
                    break;
                case ExecuteResults.NoFile: //备份数据为空
                    // An empty backup closes at once only when empty-backup hints are unsupported
                    // and the result was not an export; otherwise a hint is shown before closing.
                    if (!RunConfig.MainAppConfig.SupportEmptyBackupHint && !sender.Detail.IsExportData)
                        CloseForm();
                    else
                        DelayClose(Resources.H_007);
                    break;
                case ExecuteResults.Failed:
                    DelayClose(Resources.H_008);
                    break;
            }
        }

        /// <summary>
        /// 备份为空时延时关闭
        /// </summary>
        /// <param name="msg"></param>
        private void DelayClose(string msg)
        {
            // Without the show-hint setting the form closes at once; with it, the calling thread
            // is blocked for up to ten seconds.
            if(!RunConfig.MainAppConfig.ShowBackupHint)
            {
                //设置参数不提示时直接关闭
                CloseForm();
            }
            else
            { 
                //显示提示信息
                AnonymityEventHandle invoke = new AnonymityEventHandle(delegate
                {
                    this.ShowTrayHint(msg);
                });
                // Invoke runs the tray hint on the thread that owns the form; if the handle is not
                // created yet, the hint is skipped but the wait below still happens.
                if (this.Created) this.Invoke(invoke);
                //如果10s内显示主界面立即停止退出
                bool isClose = true;
                // Polls once per second for ten rounds; as soon as the window becomes visible and
                // fully opaque, the close is cancelled.
                for (int i = 0; i < 10; i++)
                {
                    Thread.Sleep(1000);
                    if (this.Visible && this.Opacity == 1)
                    {
                        isClose = false;
                        break;
                    }
                }
                if (isClose)
                    CloseForm();
            }
        }

        /// <summary>
        /// 关闭窗口
        /// </summary> 
        private void CloseForm()
        {
            AnonymityEventHandle invoke = new AnonymityEventHandle(delegate
            {
                this.Close();
            });
            // Close is marshalled through Invoke; when the form is not created, nothing happens.
            if (this.Created) this.Invoke(invoke);
        }

        #region 【设置按钮事件】
        private void t_tsm_Setting_Click(object sender,EventArgs e)
        {
            try
            {
                FrmSetting frm = new FrmSetting();
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                // Any exception from building or showing the dialog is reported in a message box
                // instead of being thrown.
                UMessageBox.Exception(ex);
            }
        }
        #endregion

        #region 【日志管理】
        private void t_tsm_LogManage_Click(object sender, EventArgs e)
        {
            try
            {
                FrmExecuteLog frm = new FrmExecuteLog();
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        #endregion

        #region 【空间管理】
        private void t_tsm_Space_Click(object sender, EventArgs e)
        {
            try
            {
                FrmSpaceManage frm = new FrmSpaceManage();
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        #endregion

        #region 【窗口加载】
        private void FrmMain_Load(object sender, EventArgs e)
        {
            try
            {
                this.BackgroundImage = Resources.MyMain;
                // Space management is available only when the configuration supports remote
                // backup.
                t_tsm_Space.Enabled = RunConfig.MainAppConfig.SupportRemoteBackup;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        
        #endregion

        #region 【恢复终止功能】
        private void FrmMain_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+Alt+U together asks for confirmation; only a No answer stops the recovery from
            // being ended, and EndRecovery is passed null.
            if (e.Alt && e.Control && e.KeyCode == Keys.U)
            {
                try
                {
                    if (UMessageBox.Ask(Resources.H_281) == System.Windows.Forms.DialogResult.No)
                        return;
                    BLocalParamsManage bll = new BLocalParamsManage();
                    bll.EndRecovery(null);
                }
                catch (Exception ex)
                {
                    UMessageBox.Exception(ex);
                }
            }
        }
        #endregion

    }
}
