using System;
using System.Windows.Forms;
using BRIRITOR.Common.DBUtility.RJEntity;

namespace BRIRITOR.CysaRel.Forms.BizBills.Group
{
    /// <summary>
    /// 单据分组接口
    /// </summary>
    public interface IGroupBills
    {
        /// <summary>
        /// 单据模块编号
        /// </summary>
        String ModuleId { get;}
        /// <summary>
        /// 单据启动界面
        /// </summary>
        Control BindPanel { get;}
        /// <summary>
        /// 单据启动参数
        /// </summary>
        MBillsConfig CurrentConfig { get; set; }
        /// <summary>
        /// 单据对象
        /// </summary>
        IModelOperate CurrentModel { get; set; }
        /// <summary>
        /// 刷新显示信息
        /// </summary>
        void RefreshData();
        /// <summary>
        /// 提交界面数据
        /// </summary>
        void SubmitData();
    }
}
