using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Windows;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.ReportPrint.Model;
using BRIRITOR.CysaRel.Forms.BillsManage.BindTree;
using BRIRITOR.CysaRel.Forms.BizBills.Group;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.CysaRel.Forms.BillsDate;
using BRIRITOR.CysaRel.Forms.BaseData;
using BRIRITOR.CysaRel.Forms.BizPlugin.Model;
using BRIRITOR.CysaRel.Forms.BizBills;
using BRIRITOR.DynamicUI.BizModel;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.Common.RuleEngine.Model;

namespace BRIRITOR.CysaRel.Forms
{
    /// <summary>
    /// 点击菜单项的事件类型
    /// </summary>
    public delegate void ClickMenuItemEvent(ToolStripItem sender);

    /// <summary>
    /// 读取表格行数据的事件类型
    /// </summary>
    public delegate DataGridViewRow ReadCurrentRowEventHandle();

    /// <summary>
    /// 业务单据对象转换事件类型
    /// </summary>
    internal delegate IModelOperate ReadBizObjectEventHandle();    

    /// <summary>
    /// 从模板创建的事件类型
    /// </summary>
    internal delegate void CreateFromTemplateEventHandle(
        string templateId, string templateTitle); 

    /// <summary>
    /// 窗体工具菜单的事件类型
    /// </summary>
    /// <returns>菜单对象</returns>
    internal delegate List<ToolStripItem> CreateMenuEventHandle();

    /// <summary>
    /// 添加业务快捷菜单的事件类型
    /// </summary>
    /// <returns>快捷菜单对象</returns>
    internal delegate List<ToolStripItem> CreateSpecialMenuEventHandle(String sender);

    /// <summary>
    /// 添加打印模板的事件类型
    /// </summary>
    internal delegate Byte[] CreateTemplateEventHandle();

    /// <summary>
    /// 添加打印数据的事件类型
    /// </summary>
    /// <returns>打印数据对象</returns>
    internal delegate MSourceCollection CreatePrintSourceEventHandle();

    /// <summary>
    /// 使得主窗体可用或者不可用的事件类型
    /// </summary>
    /// <param name="isEnable"></param>
    internal delegate void EnableControlEventHandle(bool isEnable);

    /// <summary>
    /// 添加单据条件的事件类型
    /// </summary>
    /// <param name="moduleId">模块编号</param>
    /// <param name="stateId">模块状态</param>
    /// <returns>添加单据条件的菜单</returns>
    internal delegate List<ToolStripItem> CreateConditionMenuEventHandle(string moduleId, string stateId);

    /// <summary>
    /// 初始化插件的事件类型
    /// </summary>
    /// <param name="pluginConfig">插件配置</param>
    /// <param name="pluginObject">插件对象</param>
    internal delegate void InitPluginEventHandler(MPluginEntity pluginConfig, Object pluginObject);

    /// <summary>
    /// 读取单据分组信息的事件类型
    /// </summary>
    /// <returns>单据分组配置信息</returns>
    internal delegate List<MLoadConfig> ReadBillGroupEventHandle();

    /// <summary>
    /// 添加业务面板的事件类型
    /// </summary>
    internal delegate void AddBizPanelEventHandle(BFormLayout myManager);

    /// <summary>
    /// 读取字符串的事件类型
    /// </summary>
    /// <returns>字符串</returns>
    internal delegate String ReadStringEventHandle();

    /// <summary>
    /// 读取查询控件的事件类型
    /// </summary>
    /// <returns>查询控件</returns>
    internal delegate List<UQueryBindItem> ReadQueryItemEventHandler(String moduleId);

    /// <summary> 
    /// 提供默认用户过滤条件
    /// </summary>
    internal delegate String UserDataFilterEventHandle();

    /// <summary>
    /// 刷新提示条的事件类型
    /// </summary>
    internal delegate void ChangedRuleResultEventHandle(MRuleResult sender);

    /// <summary>
    /// 改变节点显示模式的事件类型
    /// </summary>
    public delegate void ChangeNodeDisplayModeEventHandle();

    /// <summary>
    /// 读取查询窗体配置的事件类型
    /// </summary>
    /// <param name="templateName">查询模板文件名</param>
    /// <param name="moduleId">查询模块名</param>
    /// <returns></returns>
    public delegate MQueryFormConfig ReadQueryFormConfig(string templateName, string moduleId); 

    /// <summary>
    /// 读取用户的选择数据的事件类型
    /// </summary>
    public delegate List<DataRowView> ReadSelectedDataEventHandle(out String moduleId);

    /// <summary>
    /// 读取模板名称的事件类型
    /// </summary>
    public delegate String ReadTemplateNameEventHandle(string templateName, string funTemplateName);

    /// <summary>
    /// 单据关联窗体的事件类型
    /// </summary>
    /// <param name="sender">命令结构</param>
    public delegate FollowOperates ReportCommEventHandle(String moduleId, MBizFunction sender);

    /// <summary>
    /// 设置提示条的事件类型
    /// </summary>
    /// <param name="myControlName">控件名称</param>
    internal delegate void SetHintBarEventHandle(string myControlName);

    /// <summary>
    /// 编码表格编辑状事件的事件类型
    /// </summary>
    /// <param name="sender">参数模型</param>
    public delegate DataGridViewStyleConfig CodeGridEventHandle(MCodeTreeParam sender);

    /// <summary>
    /// 按钮是否可用的事件类型
    /// </summary>
    /// <param name="templateName">模板名称</param>
    /// <param name="buttonName">按钮名称</param>
    /// <returns>可用性</returns>
    public delegate ButtonStates ButtonStateEventHandle(string templateName, string buttonName);

    /// <summary>
    /// 被调用窗体创建时的参数类型。
    /// </summary>
    /// <param name="bizId">业务编号</param>
    /// <param name="myParams">窗体参数</param>
    /// <returns>系统窗体</returns>
    public delegate Form CreateFormEventHandle(string bizId, object myParams);

    /// <summary>
    /// 按钮是否可用的事件类型
    /// </summary>
    /// <param name="templateName">模板名称</param>
    /// <param name="buttonName">按钮名称</param>
    /// <returns>可用性</returns>
    public delegate bool ButtonEnableEventHandle(string templateName, string buttonName);

    /// <summary>
    /// 字符串格式化事件
    /// </summary>
    /// <param name="myText">已知文本</param>
    /// <returns>格式化文本</returns>
    public delegate String FormatTextEventHandle(String myText);

    /// <summary>
    /// 模块集合格式化事件
    /// </summary>
    /// <param name="moduleId">模块编号</param>
    /// <param name="myCollection">已知模块集合</param>
    /// <returns>格式化后的模块集合</returns>
    public delegate List<MModuleDefine> FormatControlModulesEventHandle(String moduleId, List<MModuleDefine> myCollection);

    /// <summary>
    /// 创建一个单据分组界面里的业务层对象
    /// </summary>
    /// <param name="moduleId">被查询的模块编号</param>
    /// <returns>正常返回业务层对象 ，否则返回空</returns>
    public delegate IGroupBills CreateEnteringPanelEventHandle(String moduleId);

    /// <summary>
    /// 编码维护的事件类型
    /// </summary>
    /// <param name="myConfig">维护配置</param>
    /// <param name="myRow">数据行</param>
    /// <returns>处理结果</returns>
    public delegate bool CodeMaintainEventHandler(MBizMaintainData myConfig, DataRow myRow);

    /// <summary>
    /// WebBrowser的事件类型
    /// </summary>
    /// <param name="sender">界面上唯一的Web浏览器</param>
    public delegate void WebBrowserEventHandler(WebBrowser sender);

    /// <summary>
    /// 单据列表计算事件处理
    /// </summary>
    public delegate List<MSortCount> BizBillsCountEventHandle(String dateFilter);

    /// <summary>
    /// 日期控制值改变事件处理
    /// </summary>
    public delegate void DateFilterValueChanged(MDateFilterParam sender);

    /// <summary>
    /// 是否校验正确
    /// </summary>
    public delegate Boolean ValidatedEventHandle();    
    /// <summary>
    /// 是否启用校验的事件类型
    /// </summary>
    public delegate Boolean EnableValidateEventHandle(ValidateTypes myType);
    /// <summary>
    /// 校验字符串
    /// </summary>
    /// <param name="sender">待校验字符串</param>
    /// <param name="exceInfo">错误信息</param>
    /// <returns>True-校验正确，False-校验错误</returns>
    public delegate Boolean StringValidateEventHandle(String sender, out String exceInfo);

    /// <summary>
    /// 事件按钮状态定义
    /// </summary>
    public enum ButtonStates
    {
        /// <summary>
        /// 该状态使得控件有效
        /// </summary>
        Normal = 1,
        /// <summary>
        /// 该状态使得控件无效或者禁用
        /// </summary>
        Disabled = 2,
        /// <summary>
        /// 该状态使得控件不可见
        /// </summary>
        Invisible = 4
    }

    /// <summary>
    /// 窗体控制按钮的名称
    /// </summary>
    [Flags]
    public enum ButtonNames
    {
        /// <summary>
        /// 没有按钮
        /// </summary>
        None = 0,
        /// <summary>
        /// 新增
        /// </summary>
        New = 1,
        /// <summary>
        /// 复制
        /// </summary>
        Copy = 2,
        /// <summary>
        /// 删除
        /// </summary>
        Delete = 4,
        /// <summary>
        /// 保存
        /// </summary>
        Save = 8,
        /// <summary>
        /// 打印预览
        /// </summary>
        Print = 16,
        /// <summary>
        /// 插件
        /// </summary>
        Plugins = 32,
        /// <summary>
        /// 打开
        /// </summary>
        Open = 64,
        /// <summary>
        /// 查询
        /// </summary>
        Query = 128,
        /// <summary>
        /// 日期
        /// </summary>
        DatePanel = 256,
        /// <summary>
        /// 信息栏
        /// </summary>
        InfoBar = 512,
        /// <summary>
        /// 送审
        /// </summary>
        Send = 1024,
        Quit = 2048
    }  
}
