/*
 * Maps one row of Sys_L_Params, keyed by Params_Id, which holds a parameter value as text and a
 * Lock_Time date, and adds two helpers that read the text as an int or a bool.
 */
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.CysaRel.LocalConfig
{
	/// <summary>
	/// 本地运行参数模型；
	/// </summary>
    [DBTableAttribute("Sys_L_Params")]
    public class MRunParam : MObjectAbstract 
	{
		public MRunParam()
		{
		}
		public MRunParam(bool isSetAdd):base(isSetAdd)
		{ 
		}

		/// <summary>
		/// 参数Id；
		/// </summary>
		[DBFieldAttribute("Params_Id", DBFieldUsages.PrimaryKey)]
		public string ParamsId
		{
		    get
		    {
		        return this._ParamsId;
		    }
		    set
		    {
		        this._ParamsId = value; 
		    }
		}
		
		/// <summary>
		/// 参数值；
		/// </summary>
		[DBFieldAttribute("Params_Value")]
		public string ParamsValue
		{
		    get
		    {
		        return this._ParamsValue;
		    }
		    set
		    {
		        this._ParamsValue = value; 
		    }
		}
		
		/// <summary>
		/// 最后更新时间；
		/// </summary>
		[DBFieldAttribute("Lock_Time")]
		public System.DateTime LockTime
		{
		    get
		    {
		        return this._LockTime;
		    }
		    set
		    {
		        this._LockTime = value; 
		    }
		}

		#region 扩展属性和方法；
		
		/// <summary>
		/// 获取整型值；
		/// </summary>
		/// <returns></returns>
		public int GetIntValue()
		{
			// int.Parse throws on a null, non-numeric or out-of-range value; for example, "12"
			// gives 12 but "12a" throws FormatException.
			return int.Parse(this.ParamsValue);
		}
		
		/// <summary>
		/// 获取布尔值；
		/// </summary>
		/// <returns></returns>
		public bool GetBoolValue()
		{
			// The comparison is case-sensitive: only "true" gives true, while "True", "1" or null
			// give false.
			if (this.ParamsValue == "true" )
			{
				return true ;
			}
			else
			{
				return false ;
			}
		}
		#endregion
		#region 私有变量；
		
		private string _ParamsId;
		private string _ParamsValue;
		private System.DateTime _LockTime;
		#endregion
	}
}
