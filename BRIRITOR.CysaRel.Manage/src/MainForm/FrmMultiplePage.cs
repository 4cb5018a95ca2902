/*
 * Hosts business-subsystem panels inside one container panel, switched from a top button bar. On
 * Load the page list is created and InitInterface asks a subclass for its configuration, builds
 * the button bar with plugin subsystems, and shows either the home page panel or the first
 * subsystem. Each button click docks that subsystem's bound panel in the container and records it
 * when it implements IMultiplePage. Resize, style, user-change and validation callbacks then fan
 * out to every recorded page, the style and validation ones through Invoke on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using BRIRITOR.CysaRel.Manage.Properties;
using BRIRITOR.CysaRel.Manage.MainForm.MultipleForm;
using BRIRITOR.Monitoring.Model.FlowControl;
using BRIRITOR.CysaRel.PlugIn;

namespace BRIRITOR.CysaRel.Manage.MainForm
{
    /// <summary>
    /// 多页签界面
    /// </summary>
    public partial class FrmMultiplePage : FrmConciseBase
    {
        #region 构造函数

        /// <summary>
        /// 初始化 <see cref="FrmMultiplePage">多页签界面</see>
        /// </summary>
        public FrmMultiplePage()
        {
            // Starting as Normal keeps the first OnResize from being taken as a restore from
            // minimized.
            m_PreState = FormWindowState.Normal;

            InitializeComponent();
        }

        #endregion

        #region 内部变量

        /// <summary>
        /// 当前的界面状态
        /// </summary>
        private FormWindowState m_PreState;


        private BCreateTopPanel m_TopManager;

        /// <summary>
        /// 子面板分栏集合
        /// </summary>
        private List<IMultiplePage> m_SubPanelList;

        #endregion

        #region 界面操作

        /// <summary>
        /// 在子类中重写该方法且返回初始化的实例
        /// </summary>
        protected virtual MMultipleConfig CreateInitConfig()
        {
            // The base version always throws, so only subclasses that override it can build the
            // interface; the Load handler shows the exception.
            throw new CysaRelException(Manage.Properties.Resources.H_370 + " false", ExceptionType.Error);
        }

        /// <summary>
        /// 初始化界面数据
        /// </summary>
        private void InitInterface()
        {
            var config = this.CreateInitConfig();
            // A null configuration raises a logic exception that the Load handler catches and
            // shows.
            if (config == null)
                throw new CysaRelException(ExceptionType.Logic, Manage.Properties.Resources.Tip_CreateInit);

            //创建界面之间的按钮控制区
            m_TopManager = new BCreateTopPanel(this, config);
            m_TopManager.InstallSystems = this.GetPluginSystems();
            m_TopManager.AfterClickButton += new BizSystemClickEventHandler(ShowBizSystem);
            m_TopManager.Create();

            //初始化设置起始界面
            if (config.HomePage == null)
            {
                //没有设置首页的情况下,默认切确第一个子系统
                if (config.BizSystemCollection?.Count > 0)
                    this.ShowBizSystem(config.BizSystemCollection[0]);
            }
            else
            {
                // The home page button's Tag holds its MBizSystem; this panel is added without
                // docking and is not recorded in m_SubPanelList, unlike panels shown through
                // ShowBizSystem.
                MBizSystem model = m_TopManager.HomePageButton.Tag as MBizSystem;
                t_pl_Container.Controls.Add(model.BindPanel);
            }
        }

        /// <summary>
        /// 获取插件的子系统
        /// </summary>
        private List<MBizSystem> GetPluginSystems()
        {
            var systems = PluginManager.GetSubSystems();
            // Null means no plugin subsystems, and null is handed on to the button bar.
            if (systems == null)
                return null;

            BPluginSystem service = new BPluginSystem();
            var result = service.CreateBizPluginSystems(systems);
            return result;
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        private void ShowBizSystem(MBizSystem model)
        {
            try
            {
                //检查当前控件是否已被创建
                var currControl = model.BindPanel;
                // A subsystem whose panel was never created only gets a warning naming it.
                if (currControl == null)
                {
                    UMessageBox.Waring(string.Format(Manage.Properties.Resources.H_404, model.Name));
                    return;
                }

                this.t_pl_Container.Controls.Add(currControl);
                currControl.Dock = DockStyle.Fill;
                // Earlier panels stay in the container; bringing this one to the front makes it
                // the visible one.
                currControl.BringToFront();

                var obj = currControl as IMultiplePage;
                // The Contains check stops repeated clicks on one subsystem from making that page
                // refresh several times per event.
                if (obj != null && !m_SubPanelList.Contains(obj))
                    m_SubPanelList.Add(obj);
            }
            catch (Exception ex)
            {
                // Errors are shown here rather than passed back to the button bar's click event.
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 父面板变化时引起控件变化处理
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Before Load creates the list, or before any page is shown, there is nothing to lay
            // out.
            if (m_SubPanelList == null || m_SubPanelList.Count == 0)
                return;

            #region 规避某些情况下GraphicForm不能正常放大

            try
            {
                // Minimize sets m_PreState to Minimized and returns at the next check; the first
                // resize after restoring only records the new state, and relayout resumes on the
                // resize after that.
                if (m_PreState == FormWindowState.Minimized)
                {
                    m_PreState = this.WindowState;
                    return;
                }

                m_PreState = this.WindowState;

                if (m_PreState == FormWindowState.Minimized)
                    return;

                // Each recorded page lays itself out again; any exception is swallowed so resizing
                // goes on.
                foreach (IMultiplePage page in m_SubPanelList)
                {
                    page.RefreshInterfaceLayout();
                }
            }
            catch { }

            #endregion
        }

        /// <summary>
        /// 刷新界面色调
        /// </summary>
        protected override void RefreshFormStyle(bool isInitRefresh)
        {
            base.RefreshFormStyle(isInitRefresh);

            // The list is null until Load runs, so style refreshes during construction stop here.
            if (m_SubPanelList == null || m_SubPanelList.Count == 0)
                return;

            Action action = () =>
            {
                //如果界面加载过程被更换了Color,当界面底色可能不正确
                foreach (IMultiplePage page in m_SubPanelList)
                {
                    page.RefreshUserStyle();
                }
            };
            // Invoke needs a window handle, so before the form is created the pages are not
            // refreshed; once created, the loop runs synchronously on the UI thread.
            if (this.Created) this.Invoke(action);
        }

        /// <summary>
        /// 用户发生更改后
        /// </summary>
        protected override void AfterUserChanged()
        {
            try
            {
                base.AfterUserChanged();

                if (m_SubPanelList == null || m_SubPanelList.Count == 0)
                    return;

                // Unlike the style and validation paths, this loop runs on the calling thread
                // without Invoke.
                foreach (var page in m_SubPanelList)
                    page.RefreshModuleState();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 指定订阅服务器的子系统执行结束处理
        /// </summary>
        /// <param name="model">验证结果</param>
        protected override void EndOneValidate(MValidateResult model)
        {
            try
            {
                base.EndOneValidate(model);

                // The network connection state is refreshed even when no pages are recorded.
                this.RefreshNetConnectionState(model);

                if (m_SubPanelList == null || m_SubPanelList.Count == 0)
                    return;

                Action action = () =>
                {
                    // IsUpdateModule decides whether each page gets the full result or only
                    // refreshes its module state.
                    if (model.IsUpdateModule)
                    {
                        //指定模块发生了更新
                        foreach (var page in m_SubPanelList)
                            page.RefreshValidateResult(model);
                    }
                    else
                    {
                        //相应网站模块数据状态收到了业务震动
                        foreach (var page in m_SubPanelList)
                            page.RefreshModuleState();
                    }
                };
                if (this.Created) this.Invoke(action);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        #endregion

        #region 事件操作
        void FrmMultiplePage_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)
                return;

            try
            {
                //标题
                this.Text = FrameRunConfig.SoftwareDefine.AppTitle;

                // Shrinks the container by 28 pixels at its bottom edge to make room for the
                // helper bar, e.g. 489 to 461.
                if (this.SupportHelperBar)
                    t_pl_Container.Height -= 28;

                //创建界面
                m_SubPanelList = new List<IMultiplePage>();
                this.InitInterface();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        #endregion
    }
}
