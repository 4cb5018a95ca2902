/*
 * Shared declarations for the main form: enums for function buttons, exit behaviour and
 * head-portrait shape, the contract each page of the multi-page main form implements, and
 * delegates for pre-draw painting, reading monitor column configuration and button or label
 * clicks.
 */
using System.Collections.Generic;
using System.Drawing;
using BRIRITOR.CysaRel.Manage.MainForm.HelpBar;
using BRIRITOR.CysaRel.Manage.MainForm.MultipleForm;
using BRIRITOR.CysaRel.Manage.MainForm.SysPanel;
using BRIRITOR.Monitoring.Model.FlowControl;

namespace BRIRITOR.CysaRel.Manage.MainForm
{
    /// <summary>
    /// 功能按钮类型
    /// </summary>
    public enum FunctionTypes
    {
        /// <summary>
        /// Members take implicit values 0, 1, 2 in declaration order, so inserting or reordering
        /// changes any value stored as a number.
        /// </summary>
        Custom,
        Setup,
        MENU_MORE
    }

    /// <summary>
    /// 主窗体的退出方式
    /// </summary>
    public enum ExitTypes
    {
        /// <summary>
        /// None is 0, the default for an unset field of this type.
        /// </summary>
        None,
        HintExit,
        DirectExit
    }

    /// <summary>
    /// 头像的绘制形状
    /// </summary>
    public enum HeadPortraitTypes
    {
        /// <summary>
        /// None is 0, the default for an unset field of this type.
        /// </summary>
        None,
        Square,
        Roundness
    }

    /// <summary>
    /// 多页面主窗体中的业务页面
    /// </summary>
    public interface IMultiplePage
    {
        void RefreshInterfaceLayout();

        void RefreshUserStyle();

        void RefreshModuleState();

        /// <summary>
        /// Receives a validation result from the flow-control model, so each page can update itself
        /// from one shared result.
        /// </summary>
        void RefreshValidateResult(MValidateResult model);
    }

    /// <summary>
    /// 绘制前
    /// </summary>
    public delegate void StyleDrawEventHandle(Graphics g);

    /// <summary>
    /// 读取监控列配置
    /// </summary>
    public delegate List<MColumnConfig> ReadColumnConfigEventHandle();

    /// <summary>
    /// 点击业务系统按钮
    /// </summary>
    public delegate void BizSystemClickEventHandler(MBizSystem model);

    /// <summary>
    /// 点击状态栏标签
    /// </summary>
    public delegate void StateBarButtonClickEventHandle(MSuperiorLabel sender);
}
