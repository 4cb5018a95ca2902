/*
 * Maps one row of the Sys_L_Software_Activity table, keyed by UUID, to a business ID, an integer
 * business type and a use count. Each property reads and writes its own backing field with no
 * checks, and the DBTable and DBField attributes tie the class and its properties to the table and
 * column names.
 */
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.CysaRel.LocalConfig
{
	/// <summary>
	/// 本地程序活动；
	/// </summary>
    [DBTableAttribute("Sys_L_Software_Activity")]
    public class MSoftwareActivity : MObjectAbstract 
	{
		public MSoftwareActivity()
		{
		}
		/// <summary>
		/// isSetAdd is passed to MObjectAbstract unchanged.
		/// </summary>
		public MSoftwareActivity(bool isSetAdd):base(isSetAdd)
		{ 
		}

		/// <summary>
		/// 活动Id；
		/// </summary>
		[DBFieldAttribute("UUID", DBFieldUsages.PrimaryKey)]
		public string UUID
		{
		    get
		    {
		        return this._UUID;
		    }
		    set
		    {
		        this._UUID = value; 
		    }
		}
		
		/// <summary>
		/// 业务ID；
		/// </summary>
		[DBFieldAttribute("Biz_Id")]
		public string BizId
		{
		    get
		    {
		        return this._BizId;
		    }
		    set
		    {
		        this._BizId = value; 
		    }
		}
		
		/// <summary>
		/// 业务类型；
		/// </summary>
		[DBFieldAttribute("Biz_Type")]
		public int BizType
		{
		    get
		    {
		        return this._BizType;
		    }
		    set
		    {
		        this._BizType = value; 
		    }
		}
		
		/// <summary>
		/// 使用次数；
		/// </summary>
		[DBFieldAttribute("Use_Num")]
		public int UseNum
		{
		    get
		    {
		        return this._UseNum;
		    }
		    set
		    {
		        this._UseNum = value; 
		    }
		}

		#region 私有变量；
		
		private string _UUID;
		private string _BizId;
		private int _BizType;
		/// <summary>
		/// An int field, so an object whose count was never set holds 0.
		/// </summary>
		private int _UseNum;
		#endregion
	}
}
