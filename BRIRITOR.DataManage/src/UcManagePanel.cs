/*
 * Hosts backup and recovery buttons plus an execution panel that is docked to fill the whole
 * control. A button click opens a configuration dialog. If the user confirms, the code records
 * which operation was chosen, shows the panel on top and starts the job with the dialog's
 * configuration. The panel's completion events are passed on through this control's own events.
 * IsRunning asks the panel only after some operation has been started.
 */
using System;
using System.Windows.Forms;
using BRIRITOR.DataManage.Model;
using BRIRITOR.DataManage.ExecPanel;
using BRIRITOR.UStyle;

namespace BRIRITOR.DataManage
{
    internal partial class UcManagePanel : UserControl
    {
        public event BackupEventHandle AfterBackupComplated;

        public event RecoveryEventHandle AfterRecoveryComplated;

        /// <summary>
        /// 指定进行的操作类型
        /// </summary>
        private enum ExecTypes
        {
            /// <summary>
            /// 未指定
            /// </summary>
            None,
            /// <summary>
            /// 备份
            /// </summary>
            Backup,
            /// <summary>
            /// 还原
            /// </summary>
            Recovery
        }

        /// <summary>
        /// 当前执行的操作类型
        /// </summary>
        private ExecTypes m_ExecType;

        public UcManagePanel()
        {
            InitializeComponent();
            m_ExecType = ExecTypes.None;
            // The panel is created in InitializeComponent, so these subscriptions must come after
            // that call.
            t_ep_ExecutePanel.AfterBackupComplated += new BackupEventHandle(t_ep_Backup_AfterBackupComplated);
            t_ep_ExecutePanel.AfterRecoveryComplated += new RecoveryEventHandle(t_ep_ExecutePanel_AfterRecoveryComplated);
        }

        void t_ep_Backup_AfterBackupComplated(MBackupResult sender)
        {
            // With no subscribers the panel's result is dropped and nothing is raised.
            if (AfterBackupComplated != null)
                AfterBackupComplated(sender);
        }

        void t_ep_ExecutePanel_AfterRecoveryComplated(MRecoveryResult sender)
        {
            if (AfterRecoveryComplated != null)
                AfterRecoveryComplated(sender);
        }

        /// <summary>
        /// 静默备份
        /// </summary>
        public void SlientBackup()
        {
            // Skips the configuration dialog but still sets the operation type, so IsRunning
            // defers to the panel.
            m_ExecType = ExecTypes.Backup;
            t_ep_ExecutePanel.Show();
            t_ep_ExecutePanel.BringToFront();
            t_ep_ExecutePanel.BegionAutoBackup();
        }

        public bool IsRunning()
        {
            // Before any operation starts, the type is None and the result is false whatever the
            // panel reports. Backup and Recovery both read the same panel flag.
            switch (m_ExecType)
            {
                case ExecTypes.None:
                    return false;
                case ExecTypes.Backup:
                    return t_ep_ExecutePanel.IsRunning;
                case ExecTypes.Recovery:
                    return t_ep_ExecutePanel.IsRunning;
                default:
                    return false;
            }
        }

        private void UcManagePanel_Load(object sender, EventArgs e)
        {
            // The panel is hidden at load because, docked to fill, it would cover the buttons and
            // hint label.
            t_ep_ExecutePanel.Hide();
        }

        private void t_btn_Backup_Click(object sender, EventArgs e)
        {
            try
            {
                BackupPanel.FrmDataBackup frm = new BackupPanel.FrmDataBackup();
                // On cancel or a null configuration, the operation type and panel visibility are
                // left unchanged.
                if (frm.ShowDialog() != DialogResult.OK) return;
                if (frm.BackupConfig == null) return;

                m_ExecType = ExecTypes.Backup;
                t_ep_ExecutePanel.Show();
                t_ep_ExecutePanel.BringToFront();
                t_ep_ExecutePanel.BeginBackup(frm.BackupConfig);
            }
            catch (Exception ex)
            {
                // Exceptions from the dialog or from starting the backup are shown in a message
                // box instead of leaving the click handler.
                UMessageBox.Exception(ex);
            }
        }

        private void t_btn_Recovery_Click(object sender, EventArgs e)
        {
            try
            {
                RecoveryPanel.FrmDataRecovery frm = new RecoveryPanel.FrmDataRecovery();
                // Only an OK result goes on to record Recovery and start the panel.
                if (frm.ShowDialog() != DialogResult.OK) return;

                m_ExecType = ExecTypes.Recovery;
                t_ep_ExecutePanel.Show();
                t_ep_ExecutePanel.BringToFront();
                t_ep_ExecutePanel.BeginRecovery(frm.RecoveryConfig);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
    }
}
