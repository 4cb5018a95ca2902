/*
 * Shows one plugin as a row with its icon, title and description, plus a button panel that is
 * visible only while the row is selected. BindData must run before anything else, because it sets
 * CurrentPlugin and creates the BPluginManage that the handlers use. Clicking anywhere on the row
 * raises AfterClick, and SetSelected or CancelSelected turns the highlight and button panel on or
 * off. Starting or stopping a plugin goes through the entity, saves the new state with
 * BPluginManage, clears PluginConfig.ModulePlugins and then raises AfterChangedState. Buying or
 * reinstalling is passed out through OnInstallPlugin, and EndPluginInstall takes back the outcome.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.CysaRel.Forms.BizPlugin;
using BRIRITOR.CysaRel.Forms.BizPlugin.Model;
using BRIRITOR.CysaRel.Manage.BizPlugin.Model;

namespace BRIRITOR.CysaRel.Manage.BizPlugin
{
    internal partial class UecPluginInfo : UserControl
    {
        #region 构造函数

        /// <summary>
        /// 构造方法
        /// </summary>
        public UecPluginInfo()
        {
            // CurrentPlugin stays null until BindData runs, so a button click before binding
            // throws a NullReferenceException.
            InitializeComponent();
        }

        #endregion

        #region 事件

        /// <summary>
        /// 选中事件
        /// </summary>
        public EventHandler AfterClick { get; set; }

        /// <summary>
        /// 状态变化事件
        /// </summary>
        public EventHandler AfterChangedState { get; set; }

        /// <summary>
        /// 插件安装事件
        /// </summary>
        public PluginInstanllEventHandle OnInstallPlugin { get; set; }

        #endregion

        #region 当前插件

        /// <summary>
        /// 记录当前插件
        /// </summary>
        public MPluginEntity CurrentPlugin { get; private set; }

        #endregion

        #region 私有字段

        /// <summary>
        /// 插件管理
        /// </summary>
        private BPluginManage m_PluginManager;

        #endregion

        #region 插件事件

        /// <summary>
        /// 设置插件为选中状态
        /// </summary>
        private void SetActivated(object sender, EventArgs e)
        {
            // The control itself is passed as sender, not the child that was clicked, so listeners
            // get the same row from the icon, labels or panels.
            if (this.AfterClick != null) this.AfterClick(this, e);
        }

        /// <summary>
        /// 设置使用按钮的状态
        /// </summary>
        private void SetUsingButtonState()
        {
            // The text follows IsStop in the same way t_btn_Using_Click branches on it, so the
            // caption describes what the next click will do.
            if (this.CurrentPlugin.IsStop)
            {
                this.t_btn_Using.Text = Properties.Resources.HP_020;
            }
            else
            {
                this.t_btn_Using.Text = Properties.Resources.HP_021;
            }
        }

        /// <summary>
        /// 启动插件
        /// </summary>
        private void StartPlugin()
        {
            // The reflection config is built only on first use. The second check stops the start
            // with a CysaRelException if InitPlugin still left it null.
            if (this.CurrentPlugin.ReflectConfig == null) PluginConfig.InitPlugin(this.CurrentPlugin);
            if (this.CurrentPlugin.ReflectConfig == null) throw new CysaRelException(Properties.Resources.HP_024, BRIRITOR.Common.ExceptionType.System);

            // After the start, any state other than PluginStates.Stop counts as a failed start.
            // The warning then adds HintInfo and the plugin is stopped again.
            this.CurrentPlugin.StartPlugin();
            //如果开启异常，显示异常信息
            if (this.CurrentPlugin.State != PluginStates.Stop)
            {
                UMessageBox.Waring(Properties.Resources.HP_025 + this.CurrentPlugin.HintInfo, DialogSizes.Wide);
                this.CurrentPlugin.StopPlugin(); 
            }
            else
            {
                //如果开启成功，修改插件的状态
                m_PluginManager.UpdateInstallPluginState(CurrentPlugin.InstallInfo.RecordId, false);
                // The stored state is saved as false, meaning not stopped. The caption is then set
                // to the same running text that SetUsingButtonState uses when IsStop is false.
                this.t_btn_Using.Text = Properties.Resources.HP_021;
                this.CurrentPlugin.InstallInfo.State = PluginStates.Stop;

                // Runs after InstallInfo.State is assigned, so the entity is refreshed from the
                // updated install record.
                this.CurrentPlugin.RefreshStopState(this.CurrentPlugin.InstallInfo);
                //清空插件缓存
                PluginConfig.ModulePlugins.Clear();
            }
        }

        #endregion

        #region 插件绑定

        /// <summary>
        /// 绑定插件信息
        /// </summary>
        /// <param name="model"></param>
        public void BindData(MPluginEntity model)
        {
            // Each call replaces both the plugin and the manager, so one control can be bound to a
            // different plugin again.
            this.CurrentPlugin = model;
            this.m_PluginManager = new BPluginManage();

            // Stays hidden until SetSelected shows it.
            this.t_pl_Function.Visible = false;

            #region 绑定工具信息

            //绑定图片
            this.t_lbl_Image.Text = string.Empty;
            // The placeholder caption is cleared first so it does not draw over the icon.
            this.t_lbl_Image.Image = StyleManage.GetImage(model.PluginDefine.ImageName);

            //绑定插件名
            this.t_lbl_Title.Text = model.PluginDefine.ToolName;

            //绑定插件简介
            this.t_lbl_Content.Text = model.PluginDefine.Describle;
            // A null or empty description is replaced by resource text H_397.
            if (string.IsNullOrEmpty(this.t_lbl_Content.Text)) this.t_lbl_Content.Text = Properties.Resources.H_397;
            #endregion

            #region 绑定按钮状态

            // No InstallInfo means the plugin is not installed. The using button is disabled, and
            // a state-button click then raises OnInstallPlugin with ToolStatus.Default.
            if (this.CurrentPlugin.InstallInfo == null)
            {
                this.t_btn_Using.Enabled = false;
                this.t_btn_State.Text = Properties.Resources.HP_019;
            }
            else
            {
                //绑定使用按钮状态
                this.SetUsingButtonState();

                //绑定插件状态
                if (this.CurrentPlugin.State == PluginStates.Overdue)
                    this.t_btn_State.Text = Properties.Resources.HP_026;
                else if (this.CurrentPlugin.State == PluginStates.Exception)
                {
                    // Only the Exception state shows the link. Overdue gets its own caption, and
                    // the Overdue state sends the state-button click down the renewal path.
                    this.t_lbl_Exception.Visible = true;
                    this.t_btn_State.Text = Properties.Resources.HP_022;
                }
                else
                    this.t_btn_State.Text = Properties.Resources.HP_022;
            }

            #endregion
        }

        #endregion

        #region 设置选中状态

        /// <summary>
        /// 设置插件选中
        /// </summary>
        public void SetSelected()
        {
            // Selection shows only as the background colour and the visible button panel.
            this.BackColor = System.Drawing.Color.LightBlue;
            this.t_pl_Function.Visible = true;
        }
        /// <summary>
        /// 取消插件选中状态
        /// </summary>
        public void CancelSelected()
        {
            // Transparent lets the parent's background show through again.
            this.BackColor = System.Drawing.Color.Transparent;
            this.t_pl_Function.Visible = false;
        }
        #endregion

        #region 结束插件安装

        /// <summary>
        /// 表示一个新工具已经安装成功
        /// </summary>
        /// <param name="myStatus"></param>
        public void EndPluginInstall(ToolStatus myStatus)
        {
            // Re-enabled for every status. For Renewal, RefreshPluginPayment may disable it again.
            this.t_btn_State.Enabled = true;
            switch (myStatus)
            {
                // A new install is treated as running. Its captions match what BindData shows for
                // an installed plugin that is not stopped.
                case ToolStatus.Open:
                    //如果工具是新安装的
                    this.t_btn_Using.Enabled = true;
                    this.t_lbl_Exception.Visible = false;
                    this.t_btn_Using.Text = Properties.Resources.HP_021;
                    this.t_btn_State.Text = Properties.Resources.HP_022;
                    break;
                case ToolStatus.Renewal:
                    //如果插件是续费
                    this.RefreshPluginPayment();
                    break;
                // Purchase, Install and InstallFail change nothing beyond re-enabling the state
                // button. Default and any other status do the same, since no case handles them.
                case ToolStatus.Purchase:
                    //如果插件是购买
                    break;
                case ToolStatus.Install:
                case ToolStatus.InstallFail:
                    //如果插件安装失败了且安装的插件就是当前
                    break;
            }
        }
        #endregion

        #region 续费插件

        /// <summary>
        /// 续费的刷新
        /// </summary>
        private void RefreshPluginPayment()
        {
            // RefreshPluginBuy updates CurrentPlugin, and the switch below then reads the
            // refreshed State. States other than Stop and Exception leave the UI as it is.
            BPluginInit pluginManage = new BPluginInit();
            //1.直接刷新当前插件的购买信息
            pluginManage.RefreshPluginBuy(this.CurrentPlugin);
            //2.刷新插件的状态
            switch (this.CurrentPlugin.State)
            {
                case PluginStates.Stop://如果插件重置后没问题了
                    this.t_btn_State.Text = Properties.Resources.HP_022;
                    // Because this runs after EndPluginInstall enabled the button, a Stop result
                    // leaves the state button disabled.
                    this.t_btn_State.Enabled = false;//不能开启
                    break;
                case PluginStates.Exception:
                    //如果工具为异常状态
                    UMessageBox.Error(this.CurrentPlugin.HintInfo);
                    break;

            }
        }

        #endregion

        #region 插件功能按钮

        /// <summary>
        /// 购买插件
        /// </summary>
        private void t_btn_State_Click(object sender, EventArgs e)
        {
            try
            {
                // Disabled to block repeated clicks while the work runs. The finally block enables
                // it again on every path, exceptions included.
                this.t_btn_State.Enabled = false;
                if (this.CurrentPlugin.InstallInfo == null)
                {
                    //购买插件
                    if (this.OnInstallPlugin != null) this.OnInstallPlugin(this, ToolStatus.Default, this.CurrentPlugin);
                }
                else
                {
                    //这里判断如果插件需要续费
                    if (this.CurrentPlugin.State == PluginStates.Overdue)
                    {
                        //打开购买窗口
                        this.CurrentPlugin.BuyInfo = m_PluginManager.OpenPluginBuyForm(this.CurrentPlugin.PluginId);

                        // This calls the entity's StartPlugin directly, not this control's
                        // StartPlugin, so no config setup, no saved state and no cache clearing
                        // happen here.
                        this.CurrentPlugin.StartPlugin();
                    }
                    else
                    {
                        //重新安装插件
                        //1.删除已经安装的插件
                        this.m_PluginManager.DeleteInstalledPlugin(this.CurrentPlugin.InstallInfo);
                        
                        //2.打开购买窗口
                        if (this.OnInstallPlugin != null) this.OnInstallPlugin(this, ToolStatus.Install, this.CurrentPlugin);
                    }
                }
                //表示工具状态发生了变化
                if (this.AfterChangedState != null) this.AfterChangedState(null, null);
            }
            catch (Exception ex)
            {
                // Every failure in the three branches ends here, and AfterChangedState is then not
                // raised.
                UMessageBox.Exception(ex);
            }
            finally
            {
                this.t_btn_State.Enabled = true;
            }
        }
        /// <summary>
        /// 开启或关闭插件
        /// </summary>
        private void t_btn_Using_Click(object sender, EventArgs e)
        {
            // The check is outside the try, so a click on an uninstalled plugin only shows a
            // warning and raises no event.
            if (this.CurrentPlugin.InstallInfo == null)
            {
                UMessageBox.Waring(Properties.Resources.HP_023);
                return;
            }
            try
            {
                //如果插件没有被使用,则开启
                if (this.CurrentPlugin.IsStop)
                {
                    // CysaRelException from missing config is caught below and shown like any
                    // other failure.
                    this.StartPlugin();
                }
                else
                {
                    //如果插件已经开启,则关闭
                    this.CurrentPlugin.StopPlugin();//停止插件
                    //修改插件的状态
                    this.m_PluginManager.UpdateInstallPluginState(CurrentPlugin.InstallInfo.RecordId, true);
                    // The stored state is saved as true first. The caption then matches what
                    // SetUsingButtonState shows for a stopped plugin.
                    this.t_btn_Using.Text = Properties.Resources.HP_020;

                    //清空插件缓存
                    PluginConfig.ModulePlugins.Clear();
                }

                //表示工具状态发生了变化
                if (this.AfterChangedState != null) this.AfterChangedState(null, null);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 单击了错误异常点击按钮
        /// </summary>
        private void t_lbl_Exception_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                //提示插件失败原因
                string message = string.Empty;
                // The message is built from up to two parts: HintInfo when the plugin state is
                // Exception, then the install remark when the install record is in Exception. If
                // neither holds, the message is empty. InstallInfo is not null here, because
                // BindData shows the link only on its installed branch.
                if (this.CurrentPlugin.State == PluginStates.Exception) message = this.CurrentPlugin.HintInfo;
                if (this.CurrentPlugin.InstallInfo.State == PluginStates.Exception) message = message + @"[安装失败：]" + this.CurrentPlugin.InstallInfo.Remark;

                // The detail form is shown modally, so the row waits until it is closed.
                FormFactory form = new FormFactory();
                form.CreateDetailForm(message).ShowDialog();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        #endregion
    }
}
