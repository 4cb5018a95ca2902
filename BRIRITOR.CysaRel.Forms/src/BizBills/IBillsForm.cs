using System;
using System.Collections.Generic;
using BRIRITOR.Common.DBUtility.RJEntity;
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Forms.BizBills
{
    /// <summary>
    /// 单据界面接口
    /// </summary>
    internal interface IBillsForm
    {
        /// <summary>
        /// 当前单据关联的对象
        /// </summary>
        IModelOperate CurrentModel { get; }
        /// <summary>
        /// 当前单据启动参数
        /// </summary>
        MBillsConfig CurrentConfig { get; }
        /// <summary>
        /// 单据临时保存
        /// </summary>
        Boolean IsTempSave { get; }
        /// <summary>
        /// 数据是否刷新过
        /// </summary>
        Boolean IsUpdateData { get; }
        /// <summary>
        /// 需要进行控制的基本控件
        /// </summary>
        List<Control> BindControls { get; }
        /// <summary>
        /// 界面工具菜单
        /// </summary>
        System.Windows.Forms.ToolStrip BindToolStrip { get; }
        /// <summary>
        /// 数据状态
        /// </summary>
        DataStates DataState { get; }
        
        /// <summary>
        /// 激活窗体，如果数据没有变化
        /// </summary>
        void Activate();
        /// <summary>
        /// 数据是否发生变化
        /// </summary>
        /// <returns></returns>
        Boolean JudgeIsChanged();
        /// <summary>
        /// 替换外部数据，界面会强制刷新
        /// </summary>
        /// <param name="mySource">外部数据</param>
        void LoadOuterData(Object mySource);
    }
}
