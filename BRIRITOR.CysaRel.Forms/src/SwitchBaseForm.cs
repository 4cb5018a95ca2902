/*
 * Shows one module's switch settings as a grouped, checkable list and lets the user change, save
 * or reset them. On load it builds list groups from the module's switch groups, reads the local
 * switches into CurrentSwitch and fills the list, optionally filtered to the current organization.
 * Checking an item writes the value onto the MUserSwitch object held in CurrentSwitch and sets
 * m_IsChanged. Apply, OK and the closing prompt each pass the whole CurrentSwitch list to
 * BSwitchManage.UpdateSwitch. ModuleId and BizModelName must be set before the form loads, because
 * loading reads them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;
using BRIRITOR.CysaRel.BizSwitch;
using BRIRITOR.CysaRel.Forms.Properties;

namespace BRIRITOR.CysaRel.Forms
{
    /// <summary>
    /// 开关设定界面
    /// </summary>
    internal partial class SwitchBaseForm : UBaseForm
    {
        /// <summary>
        /// 当前初始化标识
        /// </summary>
        private bool m_IsInit;

        /// <summary>
        /// 当前修改状态
        /// </summary>
        private bool m_IsChanged;

        /// <summary>
        /// 当前开关
        /// </summary>
        private List<MUserSwitch> CurrentSwitch { get; set; }

        /// <summary>
        /// 模块编码
        /// </summary>
        public string ModuleId { get; set; }

        /// <summary>
        /// 业务单据
        /// </summary>
        public string BizModelName { get; set; }

        /// <summary>
        /// 初始化开关设定窗体
        /// </summary>
        public SwitchBaseForm()
        {
            // 设置初值
            m_IsInit = false;
            // Starting unchanged means a form closed without edits skips the save prompt.
            m_IsChanged = false;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // 更换皮肤
            t_tap_Switch.BackColor = SkinStyleManage.CurrentSkin.CommonBackColor;
        }


        #region 窗体事件

        /// <summary>
        /// 加载完成 事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SwitchBaseForm_Load(object sender, EventArgs e)
        {
            // 设计模式
            if (DesignMode) return;

            // An exception raised while binding is shown in a message box, and the form still
            // opens with whatever was bound before the failure.
            try
            {
                // 权限控制开关特殊设定
                if (FormConfig.ForbiddenSwitchFilter)
                {
                    // The search box is only hidden here; it is still bound to the list a few
                    // lines below.
                    t_uec_Search.Visible = false;
                }

                // 设置标题
                this.Text = BizModelName + Resources.H_2020;

                // 绑定开关分组
                BindSwitchGroup();

                // 绑定本地开关
                BindLocalSwitch();

                // 绑定分页查询
                t_uec_Search.BindListView(t_ltw_Switch, false);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 关闭前 事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SwitchBaseForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 没修改直接退出
            if (m_IsChanged == false) return;
            // Only a detected change reaches this prompt, which offers Yes, No or Cancel.
            try
            {
                // 保存开关
                switch (UMessageBox.Select(Resources.H_2021))
                {
                    case DialogResult.Yes:
                        // The close is cancelled before saving, so if UpdateSwitch throws, the
                        // form stays open and the catch shows the error; only a successful save
                        // lets the close go on.
                        e.Cancel = true;
                        BSwitchManage.Instance.UpdateSwitch(CurrentSwitch, ModuleId);
                        e.Cancel = false;
                        break;
                    // No closes the form and discards the unsaved check states.
                    case DialogResult.No:
                        e.Cancel = false;
                        break;
                    case DialogResult.Cancel:
                        // Cancel keeps the form open with its edits intact.
                        e.Cancel = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        #endregion

        #region 列表事件

        /// <summary>
        /// 开关勾选事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_ltw_Switch_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // While m_IsInit is set, the events raised by BindCurrentSwitch as it adds items are
            // ignored, so filling the list does not count as a change.
            if (m_IsInit || e.Item == null) return;

            // 更新开关值
            var sw = e.Item.Tag as MUserSwitch;
            // Items whose Tag is not an MUserSwitch are skipped.
            if (sw == null) return;
            // This edits the object shared with CurrentSwitch, so the next save includes it;
            // switches hidden by the region filter keep their values.
            sw.SwitchValue = e.Item.Checked;
            m_IsChanged = true;
        }

        #endregion

        #region 按钮事件

        /// <summary>
        /// 更改范围 本地开关
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_chk_LocalRegion_CheckedChanged(object sender, EventArgs e)
        {
            // Changes of the check box made while the list is being filled are ignored.
            if (m_IsInit) return;
            // The list is rebuilt from CurrentSwitch in memory, not reread from the database, so
            // unsaved checks survive a change of scope.
            try
            {
                // 清空列表
                t_ltw_Switch.Items.Clear();

                // 绑定当前开关
                BindCurrentSwitch();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 标准设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btn_Default_Click(object sender, EventArgs e)
        {
            try
            {
                // 恢复初值
                DialogResult dr = UMessageBox.Ask(String.Format(Resources.H_2022, BizModelName));
                // Any answer other than Yes leaves the switches untouched.
                if (dr != DialogResult.Yes) return;

                // 恢复开关
                BSwitchManage.Instance.ResumeSwitch(ModuleId);

                // 清空列表
                t_ltw_Switch.Items.Clear();

                // 重新加载
                BindLocalSwitch();

                // 取消修改
                m_IsChanged = false;

                // 保存成功
                UMessageBox.Enter(Resources.H_2023);
            }
            catch (Exception ex)
            {
                // If the reset or reload fails, m_IsChanged is left as it was.
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 应用 开关设定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btn_Apply_Click(object sender, EventArgs e)
        {
            // On failure m_IsChanged stays true, so closing the form still prompts to save.
            try
            {
                // 保存开关
                BSwitchManage.Instance.UpdateSwitch(CurrentSwitch, ModuleId);

                // 取消修改
                m_IsChanged = false;

                // 保存成功
                UMessageBox.Enter(Resources.H_2024);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 确认 开关设定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btn_OK_Click(object sender, EventArgs e)
        {
            // m_IsChanged is cleared before Close, so FormClosing returns without prompting; if
            // the save throws, Close is never reached.
            try
            {
                // 保存开关
                BSwitchManage.Instance.UpdateSwitch(CurrentSwitch, ModuleId);

                // 取消修改
                m_IsChanged = false;

                // 关闭窗体
                Close();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 取消 开关设定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            // 关闭窗体
            Close();
        }

        #endregion

        /// <summary>
        /// 绑定开关分组
        /// </summary>
        private void BindSwitchGroup()
        {
            // A null or empty result leaves the list without groups, and items are then shown
            // ungrouped.
            List<MSwitchGroup> mSwitchGroups = BSwitchManage.Instance.GetSwitchGroup(ModuleId);
            if(mSwitchGroups == null || mSwitchGroups.Count == 0) return;

            // 绑定分组
            foreach (var g in mSwitchGroups)
            {
                var lvg = new ListViewGroup();
                // The group is keyed by GroupId so that BindCurrentSwitch can find it by the
                // switch's GroupId.
                lvg.Name = g.GroupId;
                lvg.Header = g.GroupName;
                t_ltw_Switch.Groups.Add(lvg);
            }
        }

        /// <summary>
        /// 绑定本地开关
        /// </summary>
        private void BindLocalSwitch()
        {
            // 绑定本地开关
            CurrentSwitch = BSwitchManage.Instance.GetLocalSwitchFromDB(ModuleId);
            if(CurrentSwitch == null || CurrentSwitch.Count == 0)
            {
                // With no local switches every editing control is disabled, leaving only Cancel
                // and closing.
                t_chk_LocalRegion.Enabled = false;
                t_btn_Default.Enabled = false;
                t_btn_Apply.Enabled = false;
                t_btn_OK.Enabled = false;
            }
            else
            {
                // With more than 20 switches, the name column is narrowed by 17 pixels, from 584
                // to 567.
                if (CurrentSwitch.Count > 20) t_col_SwitchRemark.Width -= 17;

                // 绑定当前开关
                BindCurrentSwitch();
            }
        }

        /// <summary>
        /// 绑定当前开关
        /// </summary>
        private void BindCurrentSwitch()
        {
            // 初始化
            m_IsInit = true;

            // 组织机构
            string orgCode = RegisterInfo.OrgCode;

            //列表赋值
            foreach (MUserSwitch sw in CurrentSwitch)
            {
                // 本地过滤
                if (t_chk_LocalRegion.Checked && orgCode != null)
                {
                    // A switch is kept if it applies to all organizations or if the current code
                    // starts with the switch's code after trailing zeros are trimmed; for example,
                    // code 110000 trims to 11, so organization 110105 keeps it and 120000 skips
                    // it.
                    if (sw.OrgCode != Constant.OrgAll && !orgCode.StartsWith(sw.OrgCode.TrimEnd('0'))) continue;
                }

                // 设置开关
                var tem = new ListViewItem();
                tem.Text = sw.SwitchId;
                tem.SubItems.Add(sw.SwitchName);
                // The group is looked up by its name, which was set to GroupId; an unknown GroupId
                // leaves the item ungrouped.
                tem.Group = t_ltw_Switch.Groups[sw.GroupId];
                // The checked state is set before the item is added; any event this raises is
                // ignored because m_IsInit is set.
                tem.Checked = sw.SwitchValue;
                // The Tag holds the same MUserSwitch object, which is how ItemChecked updates
                // CurrentSwitch.
                tem.Tag = sw;
                t_ltw_Switch.Items.Add(tem);
            }

            // 初始化
            m_IsInit = false;
        }
    }
}
