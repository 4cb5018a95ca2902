/*
 * Detaches the application's database from a SQL Server instance running on this machine. It loads
 * the saved connection through BConfigManage and returns early for other database types, or when
 * the stored IsServer value matches a fixed resource string. Before connecting, it replaces the
 * database name inside the connection string. It then checks that the database exists and asks
 * BSQLInstanceManage whether the connected server is a local instance, and sends the detach
 * command only when both checks pass.
 */
using System;
using System.Linq;
using System.Text;

namespace BRIRITOR.DataBaseTool.Bll
{
    using Common;
    using Model;
    using BRIRITOR.Common.DBUtility;
    
    /// <summary>
    /// 分离数据库
    /// </summary>
    internal class BDataBaseDetach
    {
        /// <summary>
        /// 分离SQLSERVER EXPRESS 数据库
        /// </summary>
        public void DetachEasyDataBase()
        {
            BConfigManage manage = new BConfigManage();
            MConnectInfo myConnect = manage.ReadConnectInfo();

            //当不是SQL SERVER时退出
            if (myConnect.DbType != DatabaseTypes.SqlServer)
                return;

            string strServer = manage.ReadConfigValue(ConfigNames.IsServer);
            // IsServer was saved as bool text, so lowercasing lets either letter case match the
            // lowercase comparison string.
            if (strServer.ToLower() == ResourceStrings.StringTable.e8Z2cyNK3(3772))
                return;

            string strDataBase = ParamsConfig.GetParameterValue(ParameterNames.DatabaseName);

            // String.Replace is case-sensitive and replaces every occurrence anywhere in the
            // connection string, not only the database entry.
            myConnect.ConnectString = myConnect.ConnectString.Replace(strDataBase, ResourceStrings.StringTable.e8Z2cyNK3(2346));
            IDataHelper dataHelper = DataHelperFactory.GetDataHelper(myConnect.DbType, myConnect.ConnectString);
                        
            // The same helper, and so the same rewritten connection, is used for the existence
            // check, the local-instance check and the detach.
            bool blnIsExist = this.JudgeDatabaseIsExist(dataHelper, strDataBase);
            if (blnIsExist)
            {
                BSQLInstanceManage bll = new BSQLInstanceManage();
                blnIsExist = bll.IsLocalSqlInstance(dataHelper);
                if (blnIsExist)
                    this.DetachDatabase(dataHelper, strDataBase);                
            }            
        }

        /// <summary>
        /// 判断数据库是否存在
        /// </summary>
        private bool JudgeDatabaseIsExist(IDataHelper myDataHelper, string databaseName)
        {
            // The database name is formatted straight into the SQL text. The method is true only
            // when the single returned value, as text, equals a fixed resource string, and false
            // when no value comes back.
            string strSql = string.Format(ResourceStrings.StringTable.e8Z2cyNK3(2392), databaseName);

            object value = myDataHelper.GetObject(strSql);
            if (value == null)
                return false;

            bool blnResult = (value.ToString() == ResourceStrings.StringTable.e8Z2cyNK3(1456));

            return blnResult;
        }

        /// <summary>
        /// 分离数据库
        /// </summary>
        private void DetachDatabase(IDataHelper myDataHelper, string databaseName)
        {
            StringBuilder sbText = new StringBuilder();

            // Three fixed parts are joined in order, with the database name placed in the second
            // and appended to the third. The whole text is trimmed and run as one command with no
            // parameters.
            sbText.Append(ResourceStrings.StringTable.e8Z2cyNK3(2526));

            sbText.AppendFormat(ResourceStrings.StringTable.e8Z2cyNK3(3786), databaseName);

            sbText.Append(ResourceStrings.StringTable.e8Z2cyNK3(2554) + databaseName);
            myDataHelper.ExecuteCommand(sbText.ToString().Trim(), null);
        }
    }
}
