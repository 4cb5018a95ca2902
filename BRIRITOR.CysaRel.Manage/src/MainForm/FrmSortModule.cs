/*
 * Hosts one business-module panel inside the form shell and passes form-level events on to it. The
 * constructor turns on the helper bars and then builds the panel through the overridable
 * CreateBizPanel. It wires the panel's column callback to CreateBizColumns, initialises the panel
 * and docks it to fill the client area. After that the form forwards lock state, later style
 * refreshes, user changes and validation results to m_BizModulePanel, so each of those paths
 * expects the panel to exist. A subclass must override CreateBizColumns, because the base version
 * throws as soon as the panel asks for columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.Monitoring.Model;
using BRIRITOR.Monitoring.Model.FlowControl;
using BRIRITOR.CysaRel.Manage;
using BRIRITOR.CysaRel.Manage.MainForm.SysPanel;
using BRIRITOR.CysaRel.Manage.Properties;
using BRIRITOR.UStyle;

namespace BRIRITOR.CysaRel.Manage.MainForm
{
    /// <summary>
    ///     系统主界面父窗体。该窗体会完成外壳、顶部标题栏、动态模块和底部功能区
    /// </summary>
    public class FrmSortModule : FrmConciseBase
    {
        #region 静态变量

        #endregion 静态变量

        #region 实例变量

        /// <summary>
        ///     模块主显示界面
        /// </summary>
        private UecBizBasePanel m_BizModulePanel;

        #endregion 实例变量

        #region 构造方法

        /// <summary>
        ///     系统主界面父窗体。该窗体会完成外壳、顶部标题栏、动态模块和底部功能区
        /// </summary>
        public FrmSortModule()
        {
            InitializeComponent();
            // Layout is suspended after InitializeComponent so that setting the helper bar and
            // adding the docked panel are batched, with no layout pass for each change.
            SuspendLayout();

            //默认有上下栏
            SupportHelperBar = true;
            // This runs while layout is suspended, so adding and docking the panel causes no
            // layout until ResumeLayout.
            LoadBizModulePanel();
            // Passing false resumes layout without forcing an immediate layout pass; the pending
            // layout happens on the next normal layout request.
            ResumeLayout(false);
        }

        #endregion 构造方法

        #region 静态方法

        #endregion 静态方法

        #region 公共方法

        /// <summary>
        ///     设置界面控件的锁定状态
        /// </summary>
        /// <param name="isLock">是否锁定界面控件</param>
        public void SetInterfaceState(bool isLock)
        {
            // The lock flag goes both to the form's custom buttons and, on the next line, to the
            // panel, so the whole interface is locked or unlocked together.
            IsLockCustomButton = isLock;
            m_BizModulePanel.SetInterfaceState(isLock);
        }

        #endregion 公共方法

        #region Private Events

        /// <summary>
        ///     加载功能模块层
        /// </summary>
        private void LoadBizModulePanel()
        {
            m_BizModulePanel = CreateBizPanel();
            // If an override of CreateBizPanel returns null, construction fails, so a form
            // instance never exists without a panel.
            if (m_BizModulePanel == null)
                throw new CysaRelException(ExceptionType.Definition, "无法正常创建或还原[UecBizBasePanel]界面");
            // The lambda postpones the virtual CreateBizColumns call until the panel invokes it.
            // The callback is assigned before InitPanel, so it is already available while the
            // panel initialises.
            m_BizModulePanel.OnReadColumnConfig = () => CreateBizColumns();
            m_BizModulePanel.Dock = DockStyle.Fill;
            m_BizModulePanel.BackColor = BackColor;

            m_BizModulePanel.SuspendLayout();
            // InitPanel runs between the panel's own SuspendLayout and ResumeLayout(false), so the
            // controls it builds do not each cause a layout.
            m_BizModulePanel.InitPanel();
            m_BizModulePanel.ResumeLayout(false);

            Controls.Add(m_BizModulePanel);
            // Being first in the z-order means the panel is docked after the form's other docked
            // controls and fills the space they leave.
            m_BizModulePanel.BringToFront();
        }

        /// <summary>
        ///     创建业务模块需要的自定义列信息。该方法必须被子类重写
        /// </summary>
        /// <returns>自定义列信息</returns>
        protected virtual List<MColumnConfig> CreateBizColumns()
        {
            // The base version throws NoSupport, so any subclass that leaves this method alone
            // fails when the panel reads its column configuration.
            throw new CysaRelException(Resources.H_306 + "[CreateBizColumns]方法", ExceptionType.NoSupport);
        }

        /// <summary>
        ///     创建业务模块界面。子类可以重写该方法，提供自定义的界面
        /// </summary>
        /// <returns>用户创建的自定义界面</returns>
        protected virtual UecBizBasePanel CreateBizPanel()
        {
            UecBizBasePanel uec = new UecBizBasePanel();
            return uec;
        }

        /// <summary>
        ///     刷新窗体的前景色、背景色和相应的主题
        /// </summary>
        /// <param name="isInitRefresh">是否在窗体初始化时调用该方法</param>
        protected override void RefreshFormStyle(bool isInitRefresh)
        {
            base.RefreshFormStyle(isInitRefresh);
            // The panel is skipped on the initial refresh. On later refreshes it restyles and
            // takes the form's current BackColor, the same value LoadBizModulePanel copied when it
            // created the panel.
            if (!isInitRefresh)
            {
                m_BizModulePanel.RefreshUserStyle();
                m_BizModulePanel.BackColor = BackColor;
            }
        }

        /// <summary>
        ///     切换用户后的操作
        /// </summary>
        protected override void AfterUserChanged()
        {
            base.AfterUserChanged();
            m_BizModulePanel.RefreshModuleState();
        }

        /// <summary>
        ///     完成一次验证之后的操作
        /// </summary>
        /// <param name="model"></param>
        protected override void EndOneValidate(MValidateResult model)
        {
            try
            {
                base.EndOneValidate(model);//将完成账户信息显示
                // The base call and the network-state refresh run on the calling thread. Only the
                // panel update is marshalled through Invoke.
                RefreshNetConnectionState(model);//刷新网络联通状态
                Action handle = () =>
                {
                    //将完成业务模块信息状态显示
                    m_BizModulePanel.RefreshValidateResult(model);
                };

                // Invoke runs the panel update on the UI thread and waits for it to finish. If the
                // form has not been created yet, the panel update is silently skipped.
                if (Created)
                    Invoke(handle);
            }
            catch (Exception err)
            {
                // Any failure, including one raised inside the invoked panel update, is shown in a
                // message box and not passed back to the code that reported the validation.
                UMessageBox.Exception(err);
            }
        }

        #endregion Private Events

        #region 生成代码

        /// <summary>
        ///     设计器支持所需的方法 - 不要修改
        ///     使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // FrmSortModule
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            CaptionHeight = 220;
            ClientSize = new Size(880, 600);
            Name = "FrmSortModule";
            Text = "";
            ResumeLayout(false);
        }

        #endregion 生成代码

        #region 私有变量

        private IContainer components;
        #endregion 私有变量

        #region 保护方法

        /// <summary>
        ///     清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #endregion 保护方法

        #region 公共属性

        #endregion 公共属性
    }
}
