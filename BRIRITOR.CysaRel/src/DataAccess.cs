/*
 * Holds the business database connection and two local SQLite files, and finds the mapping XML for
 * entity helpers. The static constructor routes every mapping request from DataHelperFactory to
 * ReadModelObjectMapping. That method serves this library's mappings from its own resources and
 * other libraries' mappings through readers registered with AddResources. InitConfig must run
 * first: it stores the connection that BizEntityHelper reads and the directory where the local
 * config and default databases are created on demand. Change records go through one lazily created
 * DataChangeManage, which is given the most recently built business helper before each write.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.Common.DBUtility;
using System.Data;
using BRIRITOR.Common.DBUtility.RJEntity;
using System.IO;
using BRIRITOR.CysaRel.Check;
using BRIRITOR.CysaRel.Properties;
using BRIRITOR.Common;
using BRIRITOR.Common.Security;
using BRIRITOR.Common.DBUtility.RJEntity.Model;
using System.Runtime.CompilerServices;

namespace BRIRITOR.CysaRel
{
    /// <summary>
    /// 数据访问入口
    /// </summary>
    public static class DataAccess
    {
        /// <summary>
        /// Created under the assist directory on first read of LocalDefaultHelper. The directory is
        /// prepended with no separator, so it must end in one.
        /// </summary>
        internal const string LOCAL_DEFINE_DATABASE_NAME = "LocalDefault.db";
        /// <summary>
        /// Sqlite连接
        /// </summary>
        public const string SQLITE_CONNECTION_FORMAT = "Data Source={0};Version=3; FailIfMissing=True;";
        /// <summary>
        /// 读取映射动态链接库的资源集合
        /// </summary>
        private readonly static Dictionary<string, ReadMappingEventHandle> m_ResourcesCollection;
        /// <summary>
        /// Built lazily by LocalDefaultHelper and never reset once built.
        /// </summary>
        private static EntityExecute m_LocalDefaultHelper;
        /// <summary>
        /// Set only by InitAssistDBConfig with a non-empty value. While it is null, the local
        /// default database path becomes the bare file name, relative to the current directory.
        /// </summary>
        private static string m_AssistDirectroy;

        /// <summary>
        /// Created on first use by CacheManager and shared by all change-record writes.
        /// </summary>
        private static DataChangeManage m_CacheManager;
        private static MClientConnect s_CurrentConnect;
        /// <summary>
        /// Overwritten on every read of BizEntityHelper. The change-record methods pass this
        /// last-built helper to the cache manager, so they hand over null until BizEntityHelper has
        /// been read once.
        /// </summary>
        private static EntityExecute s_BizEntityHelper;
        /// <summary>
        /// 本地的设置内容
        /// </summary>
        private static EntityExecute m_LocalConfigHelper;                
        [MethodImpl(MethodImplOptions.NoInlining)]
        static DataAccess()
        {
            m_ResourcesCollection = new Dictionary<string, ReadMappingEventHandle>();
            // After DataAccess is first touched, entity helpers built by DataHelperFactory read
            // their mappings through ReadModelObjectMapping.
            DataHelperFactory.ReadMappingData = ReadModelObjectMapping;
        }
        #region 属性相关
        /// <summary>
        /// 获取用户参数实体
        /// </summary>
        public static EntityExecute LocalConfigHelper
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return m_LocalConfigHelper;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                m_LocalConfigHelper = value;
            }
        }
        /// <summary>
        /// 获取本地默认辅助库的数据访问助手
        /// </summary>
        public static EntityExecute LocalDefaultHelper
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                // The file and schema are set up on the first read only. An existing file, even an
                // empty one, is opened as it is, without running the schema script.
                if (m_LocalDefaultHelper == null)
                {
                    // FailIfMissing in the connection format makes opening fail for an absent
                    // file, so the file is created before the helper is built.
                    bool isNew = CreateAssistDBFile(m_AssistDirectroy + LOCAL_DEFINE_DATABASE_NAME);
                    string connString = string.Format(SQLITE_CONNECTION_FORMAT, m_AssistDirectroy + LOCAL_DEFINE_DATABASE_NAME);
                    m_LocalDefaultHelper = DataHelperFactory.GetEntityExecute(DatabaseTypes.SQLite, connString);                                        
                    if (isNew) m_LocalDefaultHelper.DbHelper.ExecuteCommand(Resources.LocalDefaultSchema);
                }
                return m_LocalDefaultHelper;
            }
        }
        /// <summary>
        /// 获取业务库的助手
        /// </summary>
        public static EntityExecute BizEntityHelper
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                // A new helper is built from the stored connection on every read, so InitConfig
                // must have run. Before that, s_CurrentConnect is null and this line throws
                // NullReferenceException.
                s_BizEntityHelper = DataHelperFactory.GetEntityExecute(s_CurrentConnect.DbType, s_CurrentConnect.DbConnectString);
                // The callback reads the static field, not a captured local, so it hands the cache
                // manager whichever helper was built most recently. Saving a model with
                // AutoLastedTime off leaves no modification record.
                s_BizEntityHelper.AfterUpdateData = (model) =>
                {
                    if (!model.AutoLastedTime)
                    {
                        return;
                    }
                    CacheManager.BizEntityHelper = s_BizEntityHelper;
                    CacheManager.UpdateModifyRecord(model);
                };
                return s_BizEntityHelper;
            }
        }
        /// <summary>
        /// 获取变更历史记录管理器
        /// </summary>
        private static DataChangeManage CacheManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            { 
                if(m_CacheManager==null)
                {
                    m_CacheManager = new DataChangeManage();
                }
                return DataAccess.m_CacheManager;
            }
        }
        #endregion
        /// <summary>
        /// ModelObject的映射文件的Xml读取方法
        /// </summary>
        /// <param name="assemblyName">程序集名称</param>
        /// <param name="objName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Stream ReadModelObjectMapping(string assemblyName,string objName)
        {
            Stream result = null;
            // The mapping reader passes the module file name (BRIRITOR.CysaRel.dll); the readers are registered by its last name part (CysaRel, Manage).
            assemblyName = Path.GetFileNameWithoutExtension(assemblyName);
            // Without a dot, LastIndexOf returns -1, so the whole name is kept.
            assemblyName = assemblyName.Substring(assemblyName.LastIndexOf('.') + 1);
            if (assemblyName.Equals("CysaRel", StringComparison.CurrentCultureIgnoreCase))
            {
                // A missing or empty resource entry raises H_003 instead of returning null.
                string myResult = ObjectMapping.ResourceManager.GetObject(objName) as string;
                if (string.IsNullOrEmpty(myResult))
                {
                    throw new CysaRelException(string.Format(Resources.H_003, objName), ExceptionType.System);
                }
                // The text is encoded with Encoding.Default, the system default encoding, before
                // it is wrapped in the stream.
                result = new MemoryStream(System.Text.Encoding.Default.GetBytes(myResult));
            }
            else
            {
                // AddResources stores keys in lowercase, so lowercasing here makes the lookup
                // case-insensitive. An unregistered name returns null without an error, while a
                // registered reader that yields null raises H_003.
                assemblyName = assemblyName.ToLower();
                if (m_ResourcesCollection.ContainsKey(assemblyName))
                {
                    result = m_ResourcesCollection[assemblyName](assemblyName, objName); 
                    if (result == null)
                    {
                        throw new CysaRelException(string.Format(Resources.H_003, objName), ExceptionType.System);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 初始化设置信息
        /// </summary>        
        /// <param name="myConfig"></param>
        /// <param name="assistDirectroy"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitConfig(MClientConnect myConfig, string assistDirectroy)
        {
            // Stored before the assist setup, so BizEntityHelper still works when no assist
            // directory is given.
            s_CurrentConnect = myConfig;
            InitAssistDBConfig(assistDirectroy);
        }
        /// <summary>
        /// 初始化辅助库配置
        /// </summary>
        /// <param name="assistDirectroy"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitAssistDBConfig(string assistDirectroy)
        {
            // An empty directory leaves LocalConfigHelper and the assist directory as they were,
            // so LocalConfigHelper stays null if it was never set.
            if (string.IsNullOrEmpty(assistDirectroy))
            {
                return;
            }
            // Concatenated with file names directly, for example "C:\Data\" gives
            // "C:\Data\LocalConfig.db3", so a trailing separator is required.
            m_AssistDirectroy = assistDirectroy;
            bool isNew = CreateAssistDBFile(assistDirectroy + "LocalConfig.db3");
            string connString = string.Format(SQLITE_CONNECTION_FORMAT, assistDirectroy + "LocalConfig.db3");
            LocalConfigHelper = DataHelperFactory.GetEntityExecute(DatabaseTypes.SQLite, connString);
            // Transactions are switched off before the schema script runs on a new file.
            LocalConfigHelper.AutoTransaction = false;
            if (isNew) LocalConfigHelper.DbHelper.ExecuteCommand(Resources.LocalConfigSchema);
        }
        /// <summary>
        /// 辅助库文件不存在时创建空库(空文件即空的Sqlite库)，返回是否新建
        /// </summary>
        /// <param name="dbFile"></param>
        private static bool CreateAssistDBFile(string dbFile)
        {
            if (File.Exists(dbFile))
            {
                return false;
            }
            // GetFullPath resolves a bare file name against the current directory, so
            // GetDirectoryName gets a real directory to create.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(dbFile)));
            // A zero-length file is an empty SQLite database, so creating and closing the file at
            // once lets the FailIfMissing connection open it.
            File.Create(dbFile).Dispose();
            return true;
        }
        /// <summary>
        /// 添加资源文件读取方法
        /// </summary>
        /// <param name="assemblyName">程序集名称</param>
        /// <param name="getMethod"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddResources(string assemblyName, ReadMappingEventHandle getMethod)
        {
            // Keys are stored in lowercase, and the first reader for a name wins. A later
            // registration for the same name, in any letter case, is ignored. A null name throws
            // NullReferenceException here.
            assemblyName = assemblyName.ToLower();
            if (m_ResourcesCollection.ContainsKey(assemblyName))
            {
                return;
            }
            m_ResourcesCollection.Add(assemblyName, getMethod);
        }
        /// <summary>
        /// 写数据库更改记录Txt文件
        /// </summary>
        /// <param name="tableName"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteChangeRecords(string tableName)
        {
            if(string.IsNullOrEmpty(tableName))
            {
                return;
            }
            // The manager gets the last helper built by BizEntityHelper, or null if none has been
            // built yet.
            CacheManager.BizEntityHelper = s_BizEntityHelper;
            CacheManager.WriteModifyTable(tableName);                
        }
        /// <summary>
        /// 写数据库删除记录到本地目录
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="delRecordIds"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteDeleteRecord(string tableName, params string[] delRecordIds)
        {
            if (string.IsNullOrEmpty(tableName) || delRecordIds == null)
            {
                return;
            }
            CacheManager.BizEntityHelper = s_BizEntityHelper;
            // Each ID is written as its own record; an empty array writes nothing.
            for (int i = 0; i < delRecordIds.Length; i++)
            {
                CacheManager.WriteDeleteRecord(tableName, delRecordIds[i]);
            }
        }
        /// <summary>
        /// 直接更新数据集
        /// </summary>
        /// <param name="myTable"></param>
        /// <param name="primaryFeildName">数据表编码</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateDataTable(System.Data.DataTable myTable, string primaryFeildName)
        {
            if (myTable == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(primaryFeildName))
            {
                throw new CysaRelException(ExceptionType.Argument, "更新数据失败，请输入原始主键ID！");
            }
            bool hasDeleted = false;
            CacheManager.BizEntityHelper = s_BizEntityHelper;
            // Deletion IDs are read from the table before AddObject hands it to a freshly built
            // business helper at the end.
            for (int i = 0; i < myTable.Rows.Count; i++)
            {
                hasDeleted = true;
                if (myTable.Rows[i].RowState == DataRowState.Deleted)
                {
                    // Reading a deleted row's current values throws
                    // DeletedRowInaccessibleException, so the key is read from the Original
                    // version.
                    string id = myTable.Rows[i][primaryFeildName, DataRowVersion.Original].ToString();
                    CacheManager.WriteDeleteRecord(myTable.TableName, id);
                }
            }
            if (hasDeleted)
            {
                CacheManager.WriteModifyTable(myTable.TableName);
            }
            // Reading BizEntityHelper here builds a new helper and replaces s_BizEntityHelper,
            // after the cache manager above was already given the previous one.
            BizEntityHelper.AddObject(myTable);
        }
    }
}
