/*
 * Keeps per-module lists of statistic columns for bills, combining a cached standard list and a
 * cached per-user list with database reads and writes. ReadStatisColumns loads a module's standard
 * rows once and caches them. ReadUserStatisItems loads the current user's rows, converts them and
 * caches the result. When the user has no rows yet, it first copies the standard rows into new
 * user rows and saves them. SaveStatisItems replaces both the cached user list and every stored
 * row for that module and user. Both caches keep whatever the first lookup produced, null
 * included, for as long as the instance lives.
 */
using System;
using System.Collections.Generic;
using static BRIRITOR.CysaRel.DataAccess;
using BRIRITOR.UStyle.PaginationEx;
using BRIRITOR.Common;
namespace BRIRITOR.CysaRel.Forms.BillsManage.BillsStatis
{
    using BRIRITOR.Common.DBUtility.RJEntity;

    ///<summary>
    ///    单据统计管理器
    ///</summary>
    ///<remarks>
    ///     管理目前的单据用户自定义统计
    ///</remarks>
    internal class BStatisticsManage
    {
        #region 模块管理字典
        // 键：模块模板记录ID，值：统计显示列集合
        private Dictionary<string, List<UStatisticsItem>> m_UserStatisMapping;    //当前用户的个性统计配置集合
        private Dictionary<string, List<UStatisticsItem>> m_StanderStatisMapping;    //当前模块的标准统计列集合
        #endregion


        #region 构造函数
        public BStatisticsManage()
        {
            // Both caches start empty and fill one module at a time; only SaveStatisItems
            // overwrites an entry that already exists.
            this.m_UserStatisMapping = new Dictionary<string, List<UStatisticsItem>>();
            this.m_StanderStatisMapping = new Dictionary<string, List<UStatisticsItem>>();
        }
        #endregion
 

        #region 功能方法
        ///<summary>
        ///    读取现在用户的统计配置集合
        ///</summary>
        public List<UStatisticsItem> ReadUserStatisItems(string moduleId)
        {
            // A null or empty module id returns null without touching the cache or the database.
            if ( string.IsNullOrEmpty( moduleId ) )
                return null;

            // A cached null counts as found, so once a module has no configuration this keeps
            // returning null without another query until SaveStatisItems stores a list for it.
            if ( this.m_UserStatisMapping.ContainsKey( moduleId ) )
            {
                return this.m_UserStatisMapping[moduleId];
            }
            else
            {
                //如果本地配置文件为空，表明用户是第一次使用
                List<MUserStatisConfig> sourceConfig = this.ReadLocalStatisConfig( moduleId );
                // Null here means the standard rows could not be read either; zero standard rows
                // instead give an empty list, which is converted and cached.
                if ( sourceConfig == null )
                {
                    // Caching null stops repeated database reads for this module, and the
                    // ContainsKey check above keeps this Add from meeting an existing key.
                    this.m_UserStatisMapping.Add( moduleId, null );
                    return null;
                }

                List<UStatisticsItem> exitStatis = this.ConvertFromStatisConfig( sourceConfig );
                this.m_UserStatisMapping.Add( moduleId, exitStatis );
                return exitStatis;
            }
        }


        ///<summary>
        ///    读取本地统计列名称
        ///</summary>
        public List<UStatisticsItem> ReadStatisColumns( string moduleId )
        {
            if ( string.IsNullOrEmpty( moduleId ) )
                return null;

            // As with the user cache, a stored null or empty list is returned as it is, so the
            // standard table is read at most once per module for each instance.
            if ( this.m_StanderStatisMapping.ContainsKey( moduleId ) )
            {
                return this.m_StanderStatisMapping[moduleId];
            }

            // A null result is cached too; the check above keeps this Add from meeting an existing
            // key.
            List<UStatisticsItem> exitStatis = this.ReadStanderStatisColumns( moduleId );
            this.m_StanderStatisMapping.Add( moduleId, exitStatis );
            return exitStatis;
        }


        ///<summary>
        ///    保存统计项目到本地文件
        ///</summary>
        /// <param name="myModule">统计所属模块</param>
        /// <param name="myCollect">统计列集合</param>
        ///<remarks>
        ///    每次用户在调整查询和统计控件的相关属性的时候，只是保存统计相关的属性到配置文件中，
        ///    查询条件实时生效，并不需要保存到本地文件中
        /// </remarks>
        public void SaveStatisItems( string myModule, List<UStatisticsItem> myCollect )
        {
            // Both arguments are checked before any state changes, so a rejected call leaves the
            // cache and the table as they were.
            if ( string.IsNullOrEmpty( myModule ) )
                throw new CysaRelException( ExceptionType.Verify, LanguageResource.FormResource.getResString( "S007") );
            if ( myCollect == null )
                throw new CysaRelException( ExceptionType.Verify, LanguageResource.FormResource.getResString( "S006"));

            //更新内存
            this.m_UserStatisMapping[myModule] = myCollect;

            //更新本地磁盘
            BizEntityHelper.ExecuteInTransaction( delegate( EntityExecute myHelper )
            {
                // The cache was replaced just above and now holds the caller's own list object, so
                // later changes to that list show up in ReadUserStatisItems. Inside one
                // transaction, every row for this module and the current user is deleted, then one
                // row is written per item, so the table ends up matching myCollect; an empty list
                // leaves no rows.
                string where_sql = string.Format( "Module_Id='{0}' and User_Sign='{1}'"
                    , EscapeSql( myModule ), EscapeSql( UserPersonalize.UserInfo.UserId ) );
                myHelper.Delete<MUserStatisConfig>( where_sql );
                foreach ( UStatisticsItem item in myCollect )
                {
                    MUserStatisConfig sourceConfig = new MUserStatisConfig(true);
                    // Each saved row gets a fresh 32-hex-digit key from the "N" format, so no key
                    // carries over from an earlier save.
                    sourceConfig.RecordId = Guid.NewGuid().ToString( "N" );
                    sourceConfig.ModuleId = myModule;
                    sourceConfig.UserSign = UserPersonalize.UserInfo.UserId;
                    sourceConfig.ColumnTitle = item.ColumnTitle;
                    sourceConfig.ColumnName = item.ColumnName;
                    // For an int-based enum, GetHashCode yields the underlying value: a member
                    // with value 2 is stored as 2, and ConvertFromStatisConfig parses it back from
                    // the string "2".
                    sourceConfig.FunctionType = item.FunctionType.GetHashCode();
                    sourceConfig.Accuracy = item.Accuracy;
                    sourceConfig.SuffixText = item.SuffixText;
                    myHelper.UpdateModel( sourceConfig  );
                }
            } );
        }


        ///<summary>
        ///    读取标准列
        ///</summary>
        private List<UStatisticsItem> ReadStanderStatisColumns( string myModule )
        {
            // Rows come back ordered by Column_Name, and the list keeps that order; a null from
            // GetList gives null, while zero rows give an empty list.
            string source_sql = "select * from Sys_D_Statis_Config where Module_Id='" + EscapeSql( myModule ) + "' order by Column_Name";
            List<MStdStatisConfig> sourceConfigs = BizEntityHelper.GetList<MStdStatisConfig>( source_sql, false, false );
            if ( sourceConfigs == null )
                return null;

            List<UStatisticsItem> exitStatis = new List<UStatisticsItem>();
            foreach ( MStdStatisConfig item in sourceConfigs )
            {
                UStatisticsItem statis_item = new UStatisticsItem();
                statis_item.StatisId = item.StatisId;
                statis_item.ColumnName = item.ColumnName;
                statis_item.ColumnTitle = item.ColumnTitle;
                statis_item.Accuracy = item.Accuracy;
                statis_item.SuffixText = item.SuffixText;
                // The stored integer is turned into a string and parsed back with Enum.Parse,
                // which accepts numeric strings, so a stored 3 becomes the member whose value is
                // 3.
                statis_item.FunctionType = (FunctionNames)Enum.Parse( typeof( FunctionNames ), item.FunctionType.ToString(), true );
                exitStatis.Add( statis_item );
            }
            return exitStatis;
        }


        ///<summary>
        ///    读取本地的统计定义
        ///</summary>
        private List<MUserStatisConfig> ReadLocalStatisConfig(string myModule)
        {
            // Rows are matched on both the module and the current user's id, so each user keeps a
            // separate set for the same module.
            string where_sql = string.Format( "Module_Id='{0}' and User_Sign='{1}'", EscapeSql( myModule ) ,EscapeSql( UserPersonalize.UserInfo.UserId ) );
            List<MUserStatisConfig> myEntity = BizEntityHelper.GetList<MUserStatisConfig>( where_sql, false, false );
            // A null result and an empty result both mean the user has nothing stored yet, which
            // triggers seeding from the standard rows.
            if ( myEntity == null || myEntity.Count == 0 )
            {
                //如果统计数据为空，必然有在统计标识表中读取相关数据
                string source_sql = "select * from Sys_D_Statis_Config where Module_Id='" + EscapeSql( myModule ) + "' order by Column_Name";
                List<MStdStatisConfig> sourceConfigs = BizEntityHelper.GetList<MStdStatisConfig>( source_sql, false, false );
                if ( sourceConfigs == null )
                    return null;

                //由标准表生成个人的查询统计配置文件
                myEntity = this.CreateLocalStatisConfig( sourceConfigs );
                // The seeded rows are written before being returned, so the next lookup for this
                // user and module finds them and skips the standard table.
                this.UpdateLocalStatisConfig( myEntity );
            }
            return myEntity;
        }


        ///<summary>
        ///    由标准表生成个人的统计配置文件
        ///</summary>
        private List<MUserStatisConfig> CreateLocalStatisConfig( List<MStdStatisConfig> mySource )
        {
            // ReadLocalStatisConfig has already returned when the standard rows are null, so this
            // check does not fire on that path.
            if ( mySource == null )
                return null;

            List<MUserStatisConfig> returnValue = new List<MUserStatisConfig>();
            foreach ( MStdStatisConfig model in mySource )
            {
                // Each standard row becomes one user row with a fresh key and the current user's
                // id, and the other column settings are copied across unchanged.
                MUserStatisConfig file = new MUserStatisConfig(true);
                file.RecordId = Guid.NewGuid().ToString("N");
                file.UserSign = UserPersonalize.UserInfo.UserId;
                file.ModuleId = model.ModuleId;
                file.ColumnName = model.ColumnName;
                file.ColumnTitle = model.ColumnTitle;
                file.FunctionType = model.FunctionType;
                file.Accuracy = model.Accuracy;
                file.SuffixText = model.SuffixText;
                file.UpdateSign = model.UpdateSign;
                returnValue.Add( file );
            }
            return returnValue;
        }


        ///<summary>
        ///    更新统计数据
        ///</summary>
        ///<remarks>
        ///    如果用户已修改过查询封装定义文件，则直接读取用户定义文件，否则读取数据定义配置文件
        /// </remarks>
        private void UpdateLocalStatisConfig( List<MUserStatisConfig> myCollection )
        {
            // The only caller passes a non-null list, and all rows are written in one transaction;
            // for an empty list the callback writes nothing.
            BizEntityHelper.ExecuteInTransaction( delegate( EntityExecute myHelper )
            {
                foreach ( MUserStatisConfig model in myCollection )
                {
                    myHelper.UpdateModel( model );
                }
            } );
        }


        ///<summary>
        ///    由本地的统计配置转换为通用的统计定义
        ///</summary>
        private List<UStatisticsItem> ConvertFromStatisConfig( List<MUserStatisConfig> mySource )
        {
            // mySource must not be null; ReadUserStatisItems calls this only after ruling null
            // out.
            List<UStatisticsItem> collect = new List<UStatisticsItem>();
            foreach ( MUserStatisConfig item in mySource )
            {
                UStatisticsItem statis_item = new UStatisticsItem();
                statis_item.ColumnName = item.ColumnName;
                statis_item.ColumnTitle = item.ColumnTitle;
                statis_item.FunctionType = (FunctionNames)Enum.Parse( typeof( FunctionNames ), item.FunctionType.ToString(), true );
                statis_item.Accuracy = item.Accuracy;
                statis_item.SuffixText = item.SuffixText;
                collect.Add( statis_item ); 
            }
            return collect;
        }


        ///<summary>
        ///    转义SQL字符串中的单引号
        ///</summary>
        private static string EscapeSql( string value )
        {
            // Doubling each single quote keeps a value such as ab'c as one literal, ab''c, inside
            // the quoted SQL text; null passes through, and string.Format or concatenation then
            // inserts nothing.
            if ( value == null )
                return null;
            return value.Replace( "'", "''" );
        }

        #endregion
    }
}
