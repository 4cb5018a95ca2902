/*
 * Defines the contract between the forms framework and business plug-ins. It declares enums for
 * sub-plug-in kinds, framework calls and business operations. It declares two delegates through
 * which a plug-in calls back into the framework or reads its data. It gives abstract bases for
 * three kinds of sub-plug-in. Each base fixes PluginType and offers virtual hooks whose defaults
 * do nothing or return true, so a plug-in overrides only the hooks it needs. Settable properties
 * carry the owner form, bound controls, callbacks and current data a plug-in works with.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using BRIRITOR.Common.DBUtility.RJEntity;

namespace BRIRITOR.CysaRel.PlugIn
{
    /// <summary>
    /// 子插件类型（一个插件按界面分为若干子插件；同一子插件的两种叫法取同一值）
    /// </summary>
    public enum SubPluginTypes
    {
        BusinessPlugIn = 1,
        BillManagePlugIn = 2,
        SystemSettingPlugIn = 3,
        /// <summary>
        /// None of the abstract classes below reports this value.
        /// </summary>
        BillPlugIn = 4,
        /// <summary>
        /// Aliases share values: EnterPlugin equals BusinessPlugIn (1), and MainPlugin and
        /// GlobalPlugin both equal SystemSettingPlugIn (3). A switch cannot have separate cases for
        /// an alias and its original, and ToString of a shared value may give any of its names.
        /// </summary>
        EnterPlugin = BusinessPlugIn,
        MainPlugin = SystemSettingPlugIn,
        GlobalPlugin = SystemSettingPlugIn
    }

    /// <summary>
    /// 插件与框架之间的调用类型
    /// </summary>
    public enum CallTypes
    {
        /// <summary>
        /// Values are implicit, from 0 in declaration order, so inserting a member renumbers every
        /// member after it.
        /// </summary>
        ImportSheppedData,
        BindDataState,
        SaveBizData,
        CurrentRow,
        SelectedRows,
        OnRefreshData
    }

    /// <summary>
    /// 业务操作类型
    /// </summary>
    public enum BizOperateType
    {
        /// <summary>
        /// Also numbered implicitly from 0, so Query is 0 and DeleteBills is 10, and reordering
        /// changes stored or compared numbers.
        /// </summary>
        Query,
        NewEntity,
        OpenEntity,
        CopyEntity,
        DeleteEntity,
        NewBills,
        CopyBills,
        SaveBills,
        SendBills,
        OpenBills,
        DeleteBills
    }

    /// <summary>
    /// 插件请求框架执行一个功能
    /// </summary>
    public delegate bool CallEventHandler(CallTypes callType, params object[] bizDatas);

    /// <summary>
    /// 插件读取框架中的业务数据
    /// </summary>
    public delegate object ReadBizDataEventHandler(CallTypes callType);

    /// <summary>
    /// 插件所属的业务窗体
    /// </summary>
    public interface IBizForm
    {
    }

    /// <summary>
    /// 窗体关闭后需要接着打开的下级窗体
    /// </summary>
    public interface INextForm
    {
        string NextModuleId { get; }
    }

    /// <summary>
    /// 单据中的业务分组控件
    /// </summary>
    public interface IBizGroup
    {
        IBizForm Owner { get; set; }
        void LoadData(IModelOperate model);
        void AfterLoadData();
        void UpdateData();
        bool IsEmpty();
        bool BeforeSave();
        bool BeforeTempSave();
        void AfterSave();
    }

    /// <summary>
    /// 插件使用者的信息
    /// </summary>
    public class MUserPlugin
    {
        public string ModuleId { get; set; }
        public string UserId { get; set; }
        /// <summary>
        /// A delegate, so the filter text is produced each time it is invoked, not when it is
        /// assigned.
        /// </summary>
        public Func<string> ReadUserPopedomFilter { get; set; }
    }

    /// <summary>
    /// 登记界面交给插件的业务数据
    /// </summary>
    public class MEnterData
    {
        public IModelOperate BizDate { get; set; }
        /// <summary>
        /// Also a delegate: the status is read when called.
        /// </summary>
        public Func<string> BizStatue { get; set; }
        public string UserId { get; set; }
        public string PrimaryValue { get; set; }
    }

    /// <summary>
    /// 子插件的基类
    /// </summary>
    public abstract class BizBaseAbstrace
    {
        /// <summary>
        /// Each derived class fixes this value: BizEnterAbstrace gives 1, BizManageAbstrace gives
        /// 2, and BizMainAbstrace gives 3.
        /// </summary>
        public abstract SubPluginTypes PluginType { get; }
        public string ModuleId { get; set; }
        public Form Owner { get; set; }
        public MUserPlugin UserPlugin { get; set; }

        public virtual void InitPlugin()
        {
        }

        /// <summary>
        /// The default lets every plug-in be used; override to disable one.
        /// </summary>
        public virtual bool EnableUsing()
        {
            return true;
        }
    }

    /// <summary>
    /// 登记界面的插件
    /// </summary>
    public abstract class BizEnterAbstrace : BizBaseAbstrace
    {
        public override SubPluginTypes PluginType { get { return SubPluginTypes.EnterPlugin; } }
        public List<Control> BindControls { get; set; }
        public ToolStrip BindToolStrip { get; set; }
        public Func<bool> IsBizDataChanged { get; set; }
        public CallEventHandler OnFunctionCalling { get; set; }
        public MEnterData CurrentData { get; set; }

        public virtual void BeforeLoadBizData(MEnterData model)
        {
        }

        public virtual void AfterLoadBizData(MEnterData model)
        {
        }

        /// <summary>
        /// The same default answers both full and temporary saves; isTempSave lets an override tell
        /// them apart.
        /// </summary>
        public virtual bool BeforeSaveBizData(bool isTempSave)
        {
            return true;
        }

        public virtual void AfterSaveBizData(bool isTempSave)
        {
        }

        /// <summary>
        /// The default allows every BizOperateType.
        /// </summary>
        public virtual bool BeforeGroovyFunction(BizOperateType myType)
        {
            return true;
        }

        public virtual bool BeforeCloseForm()
        {
            return true;
        }
    }

    /// <summary>
    /// 单据管理界面的插件
    /// </summary>
    public abstract class BizManageAbstrace : BizBaseAbstrace
    {
        public override SubPluginTypes PluginType { get { return SubPluginTypes.BillManagePlugIn; } }
        public ToolStrip BindToolStrip { get; set; }
        public ContextMenuStrip BindGridMenuStrip { get; set; }
        public Control BottomControl { get; set; }
        public CallEventHandler OnFunctionCalling { get; set; }
        public ReadBizDataEventHandler OnReadBizData { get; set; }

        /// <summary>
        /// The default returns null rather than an empty list, so callers receive null when a
        /// plug-in adds no items.
        /// </summary>
        public virtual List<ToolStripItem> CreateGridRightStriptItem(string moduleId, string stateId)
        {
            return null;
        }

        public virtual bool BeforeGroovyFunction(BizOperateType myType, string subModuleId)
        {
            return true;
        }

        public virtual void AfterLoadData(DataGridView sender, string subModuleId)
        {
        }
    }

    /// <summary>
    /// 主界面（全局）的插件
    /// </summary>
    public abstract class BizMainAbstrace : BizBaseAbstrace
    {
        public override SubPluginTypes PluginType { get { return SubPluginTypes.MainPlugin; } }
        public string SystemId { get; set; }
        public string Title { get; set; }
        public string ImageName { get; set; }
        public Control MainPanel { get; set; }

        public virtual void AfterInterfaceInit()
        {
        }

        public virtual void AfterValidated(bool isFirst)
        {
        }

        public virtual void AfterCloseForm()
        {
        }

        public virtual void AfterUserChanged()
        {
        }
    }
}
