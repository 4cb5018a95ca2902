/*
 * Maps one row of the Sys_Rule_Define_User table onto properties, with each DBField attribute
 * naming the column its property reads and writes and UUID marked as primary key. Most properties
 * simply wrap a private backing field; RuleState and IsEnable differ, because each setter updates
 * both fields so the two stay in step. IsEnable has no DBField, so the enabled flag reaches the
 * table only through Rule_State.
 */
namespace BRIRITOR.CysaRel.Forms.CheckRule
{
	using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;
	using System;
	using System.Diagnostics;

	[DBTable("Sys_Rule_Define_User")]
	public class MUserRuleDefine : MObjectAbstract
	{
		/// <summary>
		/// Starts at 0, matching m_IsEnable's initial true, so a new instance reads as enabled in
		/// both views.
		/// </summary>
		private int m_RuleState;

		private bool m_IsEnable = true;

		/// <summary>
		/// Leaves every field at its default: strings null, DateTimes DateTime.MinValue, numbers 0,
		/// and the rule enabled.
		/// </summary>
		public MUserRuleDefine()
		{
		}

		/// <summary>
		/// Passes isSetAdd to the MObjectAbstract base constructor; the fields start the same as
		/// with the parameterless one.
		/// </summary>
		public MUserRuleDefine(bool isSetAdd) : base(isSetAdd)
		{
		}

		/// <summary>
		/// Marked as the primary key column, so this value identifies the row.
		/// </summary>
		[DBField("UUID", DBFieldUsages.PrimaryKey)]
		public string UUID
		{
			get
			{
				return this.m_UUID;
			}
			set
			{
				this.m_UUID = value;
			}
		}

		/// <summary>
		/// Backing fields are hidden from the debugger's variable views, so only the mapped
		/// properties appear there.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_UUID;

		[DBField("Rule_Id")]
		public string RuleId
		{
			get
			{
				return this.m_RuleId;
			}
			set
			{
				this.m_RuleId = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_RuleId;

		[DBField("Rule_Code")]
		public string RuleCode
		{
			get
			{
				return this.m_RuleCode;
			}
			set
			{
				this.m_RuleCode = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_RuleCode;

		[DBField("Rule_Name")]
		public string RuleName
		{
			get
			{
				return this.m_RuleName;
			}
			set
			{
				this.m_RuleName = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_RuleName;

		[DBField("Rule_Expression")]
		public string RuleExpression
		{
			get
			{
				return this.m_RuleExpression;
			}
			set
			{
				this.m_RuleExpression = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_RuleExpression;

		[DBField("Version_No")]
		public string VersionNo
		{
			get
			{
				return this.m_VersionNo;
			}
			set
			{
				this.m_VersionNo = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_VersionNo;

		[DBField("Package_Id")]
		public string PackageId
		{
			get
			{
				return this.m_PackageId;
			}
			set
			{
				this.m_PackageId = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_PackageId;

		[DBField("Sort_Id")]
		public string SortId
		{
			get
			{
				return this.m_SortId;
			}
			set
			{
				this.m_SortId = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_SortId;

		/// <summary>
		/// Any nonzero state marks the rule disabled: setting 2 gives IsEnable false while
		/// RuleState keeps 2; only 0 enables it.
		/// </summary>
		[DBField("Rule_State")]
		public int RuleState
		{
			get
			{
				return this.m_RuleState;
			}
			set
			{
				this.m_RuleState = value;
				this.m_IsEnable = (value == 0);
			}
		}

		/// <summary>
		/// Not mapped to a column; writing it rewrites RuleState to 0 for true or 1 for false, so
		/// an earlier state such as 2 becomes 1 when disabling.
		/// </summary>
		public bool IsEnable
		{
			get
			{
				return this.m_IsEnable;
			}
			set
			{
				this.m_IsEnable = value;
				this.m_RuleState = (value ? 0 : 1);
			}
		}

		/// <summary>
		/// StartDate and EndDate return DateTime.MinValue until assigned, since a DateTime cannot
		/// hold null.
		/// </summary>
		[DBField("Start_Date")]
		public DateTime StartDate
		{
			get
			{
				return this.m_StartDate;
			}
			set
			{
				this.m_StartDate = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime m_StartDate;

		[DBField("End_Date")]
		public DateTime EndDate
		{
			get
			{
				return this.m_EndDate;
			}
			set
			{
				this.m_EndDate = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime m_EndDate;

		[DBField("Create_Date")]
		public DateTime CreateDate
		{
			get
			{
				return this.m_CreateDate;
			}
			set
			{
				this.m_CreateDate = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime m_CreateDate;

		[DBField("Modify_Date")]
		public DateTime ModifyDate
		{
			get
			{
				return this.m_ModifyDate;
			}
			set
			{
				this.m_ModifyDate = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime m_ModifyDate;

		[DBField("Priority_Level")]
		public int PriorityLevel
		{
			get
			{
				return this.m_PriorityLevel;
			}
			set
			{
				this.m_PriorityLevel = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int m_PriorityLevel;

		/// <summary>
		/// The attribute string must stay spelled Describle to match the column name given here.
		/// </summary>
		[DBField("Describle")]
		public string Describle
		{
			get
			{
				return this.m_Describle;
			}
			set
			{
				this.m_Describle = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_Describle;

		[DBField("Rule_Table_Name")]
		public string RuleTableName
		{
			get
			{
				return this.m_RuleTableName;
			}
			set
			{
				this.m_RuleTableName = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_RuleTableName;

		[DBField("Execute_Type")]
		public int ExecuteType
		{
			get
			{
				return this.m_ExecuteType;
			}
			set
			{
				this.m_ExecuteType = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int m_ExecuteType;

		/// <summary>
		/// Property name differs from its column: IsLoopCondition reads and writes Is_Loop.
		/// </summary>
		[DBField("Is_Loop")]
		public bool IsLoopCondition
		{
			get
			{
				return this.m_IsLoopCondition;
			}
			set
			{
				this.m_IsLoopCondition = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_IsLoopCondition;

		[DBField("User_Edit")]
		public bool UserEdit
		{
			get
			{
				return this.m_UserEdit;
			}
			set
			{
				this.m_UserEdit = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_UserEdit;

		[DBField("User_Id")]
		public string UserId
		{
			get
			{
				return this.m_UserId;
			}
			set
			{
				this.m_UserId = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_UserId;

		[DBField("Update_Sign")]
		public string UpdateSign
		{
			get
			{
				return this.m_UpdateSign;
			}
			set
			{
				this.m_UpdateSign = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_UpdateSign;
	}
}
