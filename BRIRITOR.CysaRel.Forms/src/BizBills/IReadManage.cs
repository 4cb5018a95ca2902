using System;
using System.Data;
using BRIRITOR.Common.DBUtility.RJEntity;

namespace BRIRITOR.CysaRel.Forms.BizBills
{
    /// <summary>
    /// 读取单据
    /// </summary>
    public interface IReadManage
    {
        /// <summary>
        /// 当前业务对象配置
        /// </summary>
        MBillsConfig CurrentConfig { get; set; }
        /// <summary>
        /// 从用户指定的外键读取业务对象，如果出现异常直接返回空
        /// </summary>
        /// <param name="myPrimaryId">对象的内部ID</param>
        /// <returns>业务对象</returns>
        IModelOperate ReadBizBills(String myPrimaryId);
        /// <summary>
        /// 根据 DataSet，显示业务对象 
        /// </summary>
        /// <param name="myDataSet">DataSet 对象</param>
        /// <returns>业务对象</returns>
        IModelOperate ReadBizBillsFormDataSet(DataSet myDataSet);
    }
}
