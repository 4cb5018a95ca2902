/*
 * Lazily builds one SQLite entity executor for the configuration database on first access and
 * caches it in a static field for later reads.
 */
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common;

namespace BRIRITOR.DataBaseTool
{
    /// <summary>
    /// 数据库访问类
    /// </summary>
    internal static class DataAccess
    {

        /// <summary>
        /// 配置数据库辅助实体
        /// </summary>
        private static EntityExecute m_ConfigEntityHelper;
        public static EntityExecute ConfigEntityHelper
        {
            get
            {
                if (m_ConfigEntityHelper == null)
                {
                    // Path.Combine with a single argument returns that path unchanged, so the data
                    // source is the configured file path itself.
                    string strcon = System.IO.Path.Combine(ParamsConfig.ConfigFilePath);
                    m_ConfigEntityHelper = DataHelperFactory.GetEntityExecute(DatabaseTypes.SQLite, "Data Source=" + strcon);
                }

                return m_ConfigEntityHelper;
            }
        }

    }
}
