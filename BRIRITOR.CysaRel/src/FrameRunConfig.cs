/*
 * Process-wide static configuration for the framework. InitSoftware must run first: it stores the
 * MSoftwareDefine, calls its EndInit, and runs InitClientConnect, which uses InstallInfo to fill
 * DBConnectionConfig with the connection string, database type and server flag.
 * InitBizDBConnection then passes that configuration to DataAccess. InitFrameSqliteConnection is
 * an alternative that points the framework at a SQLite connection and initialises DataAccess
 * itself. DBConnectionConfig and OnOpenModule throw CysaRelException when read before they are
 * set. OpenBizForm opens a module through OnOpenModule and then records its use with
 * UpdateSoftwareActivity.
 */
using System;
using BRIRITOR.Common;
using BRIRITOR.CysaRel.FlowManage;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.CysaRel.Check;
using System.ServiceProcess;
using System.IO;
using BRIRITOR.CysaRel.LocalConfig;

namespace BRIRITOR.CysaRel
{
    /// <summary>
    /// 框架运行配置
    /// </summary>
    public static class FrameRunConfig
    {
        /// <summary>
        /// 软件定义操作
        /// </summary>
        public static MSoftwareDefine SoftwareDefine { get; private set; }


        /// <summary>
        /// Null until InitClientConnect or InitFrameSqliteConnection assigns it, and nothing here
        /// resets it.
        /// </summary>
        static MClientConnect s_DBConnectionConfig;
        /// <summary>
        /// 框架数据库连接配置
        /// </summary>
        public static MClientConnect DBConnectionConfig
        {
            get
            {
                // Reading before initialisation throws instead of returning null, so callers such
                // as CheckDBEnvironment fail at once with a framework message.
                if (s_DBConnectionConfig == null)
                {
                    throw new CysaRelException("未初始化框架数据库连接", "系统框架未正确初始化");
                }
                return s_DBConnectionConfig;
            }
            private set
            {
                s_DBConnectionConfig = value;
            }
        }

        /// <summary>
        /// 系统注册账套管理员
        /// </summary>
        public static bool SysAdm { get; internal set; }

        /// <summary>
        /// Resolved once on first read and then reused for the life of the process.
        /// </summary>
        static string s_DefaultShareRootDirectory;

        /// <summary>
        /// 默认共享路径目录
        /// </summary>
        public static string DefaultShareRootDirectory
        {
            get
            {
                if (string.IsNullOrEmpty(s_DefaultShareRootDirectory))
                {
                    // A drive E:\ is preferred whenever it exists.
                    if (Directory.Exists("E:\\"))
                    {
                        s_DefaultShareRootDirectory = "E:\\";
                    }
                    else
                    {
                        string[] drivers = Directory.GetLogicalDrives();
                        // Otherwise the second entry returned by GetLogicalDrives is used, or the
                        // only one if there is just one. For example, with C:\ and D:\ and no E:\,
                        // the result is D:\; with only C:\, it is C:\.
                        if (drivers.Length == 1)
                        {
                            s_DefaultShareRootDirectory = string.Format("{0}", drivers[0]);
                        }
                        else
                        {
                            s_DefaultShareRootDirectory = string.Format("{0}", drivers[1]);
                        }

                    }

                }
                return s_DefaultShareRootDirectory;
            }
        }

        static string s_CacheRootDirecory;
        /// <summary>
        /// 缓存路径目录
        /// </summary>
        public static string CacheRootDirecory
        {
            get
            {
                if (string.IsNullOrEmpty(s_CacheRootDirecory))
                {
                    // Resolves to the per-user roaming AppData folder plus "\BRIRITOR.CysaRel\",
                    // and the folder is created on first access.
                    s_CacheRootDirecory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    s_CacheRootDirecory += "\\BRIRITOR.CysaRel\\";
                    //创建共享目录
                    if (!Directory.Exists(s_CacheRootDirecory))
                    {
                        Directory.CreateDirectory(s_CacheRootDirecory);
                    }
                }
                return s_CacheRootDirecory;
            }
        }

        /// <summary>
        /// 过期禁密检验
        /// </summary>
        public static bool ExpireForbidden { get; internal set; }

        /// <summary>
        /// 机器码生成方式
        /// </summary>
        internal static string MachineCodeCreateType { get; private set; }

        /// <summary>
        /// 是否支持系统活跃功能
        /// </summary>
        public static bool SupportActivity { get; set; }

        /// <summary>
        /// 是否支持工具栏大面板
        /// </summary>
        public static bool SupportTool { get; set; }

        /// <summary>
        /// ExpireForbidden starts as true, and code in this assembly can change it through the
        /// internal setter.
        /// </summary>
        static FrameRunConfig()
        {
            ExpireForbidden = true;
        }

        /// <summary>
        /// Set by the host application; OpenBizForm calls it to open a module window.
        /// </summary>
        static OpenModuleEventHandle s_OnOpenModule;
        /// <summary>
        /// 打开逻辑模块窗体
        /// </summary>
        public static OpenModuleEventHandle OnOpenModule
        {
            // The getter is private, so only this class can invoke the delegate, and an unset
            // delegate throws instead of causing a null call.
            private get
            {
                if (s_OnOpenModule == null)
                {
                    throw new CysaRelException("未初始化框架数据库连接", "未配置打开逻辑模块窗体委托");
                }
                return FrameRunConfig.s_OnOpenModule;
            }
            set
            {
                FrameRunConfig.s_OnOpenModule = value;
            }
        }

        /// <summary>
        /// 读取配置数据
        /// </summary>
        internal static ReadDBConfigEventHandle ReadDBConfig { get; set; }


        /// <summary>
        /// 连接数据实例
        /// </summary>
        static void InitClientConnect()
        {
            //是否从注册表读取配置
            bool isReadFromRegister = false;
            //数据库配置信息
            InstallInfo installInfo = new InstallInfo();
            // Reads SoftwareDefine, so InitSoftware must already have assigned it; InitSoftware
            // calls this method only after the assignment.
            installInfo.MainClientPath = SoftwareDefine.MainClientPath;
            installInfo.MainExeName = SoftwareDefine.MainExeName;
            installInfo.RegisterPath = SoftwareDefine.RegisterPath;
            //执行初始化安装
            installInfo.InitInstall(SoftwareDefine.ConfigFrom, out isReadFromRegister);

            // Assigned through the property so that the next lines, which read it back through the
            // getter, get this new instance instead of a throw.
            DBConnectionConfig = new MClientConnect();
            DBConnectionConfig.DbConnectString = installInfo.DbConnectString;
            DBConnectionConfig.DbType = installInfo.BizDbType;
            DBConnectionConfig.IsServer = installInfo.IsServer;
            //必须独立作为
            SoftwareDefine.IsReadFromRegister = isReadFromRegister;
            // Only this path sets MachineCodeCreateType; the SQLite path leaves it unchanged.
            MachineCodeCreateType = installInfo.CodeCreateType;
        }

        /// <summary>
        /// 初始化Sqlite数据框架连接
        /// </summary>
        /// <param name="dbConection"></param>
        internal static void InitFrameSqliteConnection(string dbConection)
        {
            //数据库配置信息
            DBConnectionConfig = new MClientConnect();
            // Unlike InitClientConnect, this path does not use InstallInfo: the caller supplies
            // the connection string, the type is fixed to SQLite, IsServer is true and DataAccess
            // is configured at once.
            DBConnectionConfig.DbConnectString = dbConection;
            DBConnectionConfig.DbType = DatabaseTypes.SQLite;
            DBConnectionConfig.IsServer = true;
            //必须独立作为
            SoftwareDefine.IsReadFromRegister = false;
            DataAccess.InitConfig(DBConnectionConfig, SoftwareDefine.AssistDirectroy);
        }

        /// <summary>
        /// 初始化链接
        /// </summary>
        /// <param name="model"></param>
        public static void InitSoftware(MSoftwareDefine model)
        {
            // A null model throws before any static state is touched.
            if (model == null)
            {
                throw new CysaRelException(ExceptionType.SysUserCancel, "初始化软件实例不可以为NULL");
            }
            // Relative paths then resolve against the executable's folder instead of the launch
            // folder; the trailing backslash is trimmed.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\');
            SoftwareDefine = model;
            // EndInit runs before InitClientConnect reads MainClientPath, MainExeName,
            // RegisterPath and ConfigFrom from the model.
            SoftwareDefine.EndInit();
            InitClientConnect();
        }

        /// <summary>
        /// 初始化业务数据库连接
        /// </summary>
        public static void InitBizDBConnection()
        {
            //添加本地化的框架配置
            DataAccess.InitConfig(DBConnectionConfig, SoftwareDefine.AssistDirectroy);
        }

        /// <summary>
        /// 检测服务器连接
        /// </summary>
        /// <returns></returns>
        public static bool CheckDBEnvironment()
        {
            BDetectDataBase detectBll = new BDetectDataBase();
            // The check runs against the current DBConnectionConfig, so calling it before
            // initialisation throws from the getter.
            return detectBll.DetectServerAndStart(DBConnectionConfig);
        }



        #region 显示独立窗体管理

        #region 系统活跃更新
        /// <summary>
        /// 系统活跃更新
        /// </summary>
        /// <param name="bizId"></param>
        public static void UpdateSoftwareActivity(string bizId, ActivityBizTypes bizType = ActivityBizTypes.Module)
        {
            // An empty bizId, or SupportActivity set to false, returns without any database
            // access.
            if (string.IsNullOrEmpty(bizId))
            {
                return;
            }
            if (!SupportActivity)
            {
                return;
            }
            // Single quotes are doubled so the id stays inside the SQL literal; for example, A'B
            // becomes Biz_Id='A''B'.
            string strWhere = string.Format("1=1 AND Biz_Id='{0}'", bizId.Replace("'", "''"));
            MSoftwareActivity model = DataAccess.BizEntityHelper.GetModelByCondition<MSoftwareActivity>(strWhere, true, true);
            // With no existing row, a new model is created marked as an add, with a fresh UUID,
            // the id and the enum's hash code as its type.
            if (model == null)
            {
                model = new MSoftwareActivity(true);
                model.UUID = LocalCodeManage.CreateUUID();
                model.BizId = bizId;
                model.BizType = bizType.GetHashCode();
            }
            // UseNum is incremented for new and existing rows alike, so the first call already
            // counts one use.
            model.UseNum += 1;
            DataAccess.BizEntityHelper.UpdateModel(model);
        }
        #endregion

        #region 业务模块控制

        /// <summary>
        /// 调用逻辑模块
        /// </summary>
        public static void OpenBizForm(string moduleId, string moduleName, string cmdText)
        {
            // An empty moduleId throws before the open-module delegate is called.
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new CysaRelException(ExceptionType.SysUserCancel, "模块ID不可以为空...");
            }
            // The module is opened first; if the delegate throws, UpdateSoftwareActivity is not
            // reached and the use is not counted.
            OnOpenModule(moduleId, moduleName, cmdText);
            UpdateSoftwareActivity(moduleId);
        }
        #endregion

        #endregion

    }


}
