/*
 * Loads a bill model of type T, either by primary id or from a DataSet. The DataSet path prepares
 * the loaded model as a new bill by filling the attributes named in CurrentConfig, so
 * CurrentConfig must be set before it is called.
 */
using System.Data;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility.RJEntity;
using static BRIRITOR.CysaRel.DataAccess;
using BRIRITOR.CysaRel.Forms.Properties;

namespace BRIRITOR.CysaRel.Forms.BizBills
{
	public class BillsReadBase<T> : IReadManage where T : class, IModelOperate
	{
		public MBillsConfig CurrentConfig { get; set; }

		public virtual IModelOperate ReadBizBills(string myPrimaryId)
		{
			T model = BizEntityHelper.GetModel<T>(myPrimaryId);
			return model;
		}

		public virtual IModelOperate ReadBizBillsFormDataSet(DataSet myDataSet)
		{
			if (myDataSet == null)
				throw new CysaRelException(ExceptionType.MWrongOfProcess, Resources.H_2109);
			T model = BizEntityHelper.GetModel<T>(myDataSet, true);
			// Each attribute is written only when its name is configured: local code, the
			// configured new state, a freshly generated UUID as the primary key, and the current
			// user's id as creator.
			if (!string.IsNullOrEmpty(this.CurrentConfig.LocalCodeAttributeName))
				model.ModelInstance.SetAttributeValue(this.CurrentConfig.LocalCodeAttributeName, Resources.H_2084);
			if (!string.IsNullOrEmpty(this.CurrentConfig.StateAttributeName))
				model.ModelInstance.SetAttributeValue(this.CurrentConfig.StateAttributeName, this.CurrentConfig.NewStateValue);
			if (!string.IsNullOrEmpty(this.CurrentConfig.PrimaryAttributeName))
			{
				string newid = LocalCodeManage.CreateUUID();
				model.ModelInstance.SetAttributeValue(this.CurrentConfig.PrimaryAttributeName, newid);
			}
			if (!string.IsNullOrEmpty(this.CurrentConfig.CreatorAttributeName))
				model.ModelInstance.SetAttributeValue(this.CurrentConfig.CreatorAttributeName, UserPersonalize.UserInfo.UserId);
			return model;
		}
	}
}
