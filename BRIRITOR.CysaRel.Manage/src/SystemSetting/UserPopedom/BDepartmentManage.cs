/*
 * Reads, checks, deletes and updates department records. The count and delete queries build SQL
 * text by joining ids as quoted literals, with EscapeSqlValue doubling each single quote. Updates
 * go through the entity helper inside one transaction.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.Common;
using static BRIRITOR.CysaRel.DataAccess;
using BRIRITOR.Common.DBUtility.RJEntity;
namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom
{
	/// <summary>
	/// 部门业务处理
	/// </summary>
	public class BDepartmentManage
	{
		#region [ 查询操作 ]
		/// <summary>
		/// 获取部门集合
		/// </summary>
		/// <returns></returns>
		public List<MDepartment> GetDepartments()
		{
			string strSql = "Select * From t_Department";
			List<MDepartment> defCollection = BizEntityHelper.GetList<MDepartment>(strSql,false,true);
			// A null result from the helper becomes an empty list, so callers can always iterate.
			if(defCollection == null)defCollection = new List<MDepartment>();
			return defCollection;
		}
		
		/// <summary>
		/// 根据部门列表是否存在用户信息
		/// </summary>
		/// <param name="myCollect"></param>
		/// <returns></returns>
		public bool IsExistUserOfDepartments(List<string> myCollect)
		{
			string strIds = string.Empty;
			foreach(string strItem in myCollect)
			{
				// For ids a and x'y, the loop builds 'a','x''y', and TrimEnd drops the last comma.
				strIds+=string.Format("'{0}',",EscapeSqlValue(strItem));
			}
			strIds = strIds.TrimEnd(',');
			string strSql = string.Format("Select Count(Id) from t_Staff where DepartmentId in ({0})",strIds);
			object defCountObject = BizEntityHelper.DbHelper.GetObject(strSql);
			// A null result means no users. Otherwise any count above zero returns true.
			if(defCountObject == null)return false;
			int count = Convert.ToInt32(defCountObject);
			if(count == 0)return false;
			return true;
		}
		#endregion
		
		#region [ 修改操作 ]
		/// <summary>
		/// 删除部门
		/// </summary>
		/// <param name="myCollect"></param>
		public void DeleteDepartments(List<string> myCollect)
		{
			// A null list is rejected with an argument-type CysaRelException before any SQL is
			// built.
			if(myCollect == null) throw new CysaRelException(ExceptionType.Argument,"部门Id集合为Null");
			string strIds = string.Empty;
			foreach(string strItem in myCollect)
			{
				strIds+=string.Format("'{0}',",EscapeSqlValue(strItem));
			}
			strIds = strIds.TrimEnd(',');
			string strSql = string.Format("Delete From t_Department where Id in ({0})",strIds);
			BizEntityHelper.DbHelper.ExecuteCommand(strSql);
		}
		
		/// <summary>
		/// 修改部门信息
		/// </summary>
		/// <param name="myCollect"></param>
		public void UpdateDepartments(List<MDepartment> myCollect)
		{
			if(myCollect == null) throw new CysaRelException(ExceptionType.Argument,"部门Id集合为Null");
			// All model updates run inside one call to ExecuteInTransaction rather than as
			// separate commands.
			BizEntityHelper.ExecuteInTransaction(delegate(EntityExecute myHelper)
			                                     {
				foreach(MDepartment item in myCollect)
				{
					myHelper.UpdateModel(item);
				}
			});
		}
		#endregion

		/// <summary>
		/// 转义SQL字符串值中的单引号
		/// </summary>
		private static string EscapeSqlValue(string myValue)
		{
			// A null id becomes an empty string, so it is written as ''.
			if(myValue == null) return string.Empty;
			return myValue.Replace("'","''");
		}
	}
}
