/*
 * Lists, loads and deletes user-saved business templates in Sys_Biz_Template_User, building SQL
 * text directly and running it through DataAccess.BizEntityHelper. Listing filters by module and
 * the current template user, loading fetches one model by UUID, and deletion takes rows from an
 * earlier listing.
 */
namespace BRIRITOR.CysaRel.Forms.BizTemplate
{
	using BRIRITOR.Common;
	using BRIRITOR.Common.DBUtility.RJEntity;
	using System;
	using System.Data;
	using System.Text;

	internal class BBizTemplateManage
	{
		public DataTable GetUserTemplates(string moduleId)
		{
			if (string.IsNullOrEmpty(moduleId))
			{
				throw new CysaRelException(ExceptionType.Logic, "acceptType参数为空");
			}
			string currentTemplateUserId = UserLocalConfig.GetCurrentTemplateUserId();
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(" SELECT P.UUID,P.Template_Id_User,P.Template_Name,P.Is_Public,P.Module_Id,(SELECT CLIENT_NAME FROM BASE_CLIENTORG WHERE CLIENT_ID=U.DEPART_ID) AS Department,U.USER_NAME,P.Create_User,P.Create_Date,P.Modify_Date FROM Sys_Biz_Template_User P LEFT JOIN BASE_USER U on P.Create_User=U.USER_ID");
			// Single quotes in both values are doubled before going inside quoted literals; a null
			// current user id becomes an empty string, so the list then matches public templates
			// plus any created under an empty id.
			stringBuilder.AppendFormat(" WHERE P.Module_Id='{0}' AND (P.Create_User='{1}' OR P.Is_Public=1)", moduleId.Replace("'", "''"), (currentTemplateUserId ?? string.Empty).Replace("'", "''"));
			stringBuilder.Append(" ORDER BY P.Create_Date");
			DataTable dataTable = DataAccess.BizEntityHelper.DbHelper.GetDataTable(stringBuilder.ToString(), new object[0]);
			return dataTable;
		}

		public MBizTemplateConfig GetUserTemplate(string uuid)
		{
			if (string.IsNullOrEmpty(uuid))
			{
				throw new CysaRelException(ExceptionType.Logic, "模板标识为空");
			}
			MBizTemplateConfig model = DataAccess.BizEntityHelper.GetModel<MBizTemplateConfig>(uuid);
			return model;
		}

		public void DeleteTemplates(System.Collections.Generic.List<DataRowView> myCollect)
		{
			if (myCollect == null)
			{
				throw new CysaRelException(ExceptionType.Logic, "模板标识为空");
			}
			// All deletes run inside one ExecuteInTransaction call through the helper it hands in;
			// an empty list issues no command.
			DataAccess.BizEntityHelper.ExecuteInTransaction(delegate(EntityExecute myHelper)
			{
				foreach (DataRowView dataRowView in myCollect)
				{
					// Each row must expose a UUID column, as the listing query's rows do.
					string deleteSql = string.Format("delete from Sys_Biz_Template_User where UUID='{0}'", dataRowView["UUID"].ToString().Replace("'", "''"));
					myHelper.DbHelper.ExecuteCommand(deleteSql, new object[0]);
				}
			});
		}
	}
}
