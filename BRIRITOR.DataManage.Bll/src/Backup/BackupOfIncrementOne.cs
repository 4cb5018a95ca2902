/*
 * Exports one application's main table and its nested child tables as incremental backup data. The
 * main table is read row by row and keeps rows whose business date falls after the start time, and
 * not after the end time when one is set; the kept rows are split into pages of MaxCount rows, and
 * each kept primary key goes into m_BackupCache. Child tables are read only when the main table
 * produced rows, and a child row is kept only when its foreign key is among its parent's cached
 * keys; deeper levels are handled by recursion. Each non-empty result gets its table aliases from
 * AliasManager, which must be assigned beforehand, and is then written by FileManage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BRIRITOR.Common;
using BRIRITOR.DataManage.Bll.Properties;
using BRIRITOR.DataManage.Model;

namespace BRIRITOR.DataManage.Bll.Backup
{
    /// <summary>
    /// 备份单一应用的增量数据
    /// </summary>
    class BackupOfIncrementOne
    {
        #region 声明变量
        /// <summary>
        /// 备份数据的缓存
        /// </summary>
        /// <remarks>备份指定应用的主表数据时(包括主表和子表)，记录备份表数据的主键值列表(仅仅保存最近备份表的数据)</remarks>
        private List<MBackupCache>  m_BackupCache;
        /// <summary>
        /// 备份指定应用的时间范围
        /// </summary>
        /// <remarks>备份指定应用的主表数据时(包括主表和子表)，只备份此时间之前的数据</remarks>
        private DateTime m_BizStartTime;
        /// <summary>
        /// 备份指定应用的结束时间
        /// </summary>
        /// <remarks>备份指定应用的主表数据时(包括主表和子表)，只备份此时间之前的数据</remarks>
        private DateTime m_BizEndTime;
        /// <summary>
        /// 备份指定应用的表信息
        /// </summary>
        /// <remarks>需要备份的主表和子表，包括表名、表别名、日期字段等</remarks>
        private MBizTable m_TableConfig;
        #endregion

        #region 构造函数、属性
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="myBizTable">备份表的定义(包括主表和子表)</param>
        /// <param name="myBizStartTime">备份指定应用的时间范围</param>
        public BackupOfIncrementOne(MBizTable myBizTable, DateTime myBizStartTime)
        {
            //如果没有设置备份最大记录数，默认int最大值
            if (myBizTable.MaxCount == 0) myBizTable.MaxCount = int.MaxValue;
            //初始化备份数据的缓存
            this.m_BackupCache = new List<MBackupCache>();
            // This constructor leaves m_BizEndTime at DateTime.MinValue, which IsNeedBackup reads
            // as having no upper limit.
            this.m_BizStartTime = myBizStartTime;
            this.m_TableConfig = myBizTable;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="myBizTable">备份表的定义(包括主表和子表)</param>
        /// <param name="myBizStartTime">备份指定应用的时间范围</param>
        /// <param name="myBizEndTime">备份指定应用的时间范围(与时间有关的参数选项之一)</param>
        public BackupOfIncrementOne(MBizTable myBizTable, DateTime myBizStartTime, DateTime myBizEndTime)
        {
            //如果没有设置备份最大记录数，默认int最大值
            if (myBizTable.MaxCount == 0) myBizTable.MaxCount = int.MaxValue;
            //初始化备份数据的缓存
            this.m_BackupCache = new List<MBackupCache>();
            this.m_BizStartTime = myBizStartTime;
            // Rows dated after this time are skipped. The range excludes the start time and
            // includes the end time.
            this.m_BizEndTime = myBizEndTime;
            this.m_TableConfig = myBizTable;
        }

        /// <summary>
        /// 表别名管理类
        /// </summary>
        public AliasManage AliasManager { get; set; }
        #endregion

        #region 开始备份功能提供类
        /// <summary>
        /// 开始备份数据
        /// </summary>
        /// <param name="myConfig">应用的配置信息</param>
        /// <returns>返回备份数据的记录数</returns>
        public int BeginExport(MBizConfig myConfig)
        {
            //先备份主表数据
            int recordCount = this.ExportMainTableData(myConfig);
            // Child tables are read only when the main table gave at least one kept row, because
            // each child row is matched against the main table's cached keys. The count returned
            // covers the main table only.
            if (recordCount > 0 && this.m_TableConfig.SubTables != null)
            {
                //如果备份了主表数据，再备份子表数据
                foreach (MBizTable item in this.m_TableConfig.SubTables)
                {
                    this.ExportSubTableData(myConfig, item);
                }
            }
            return recordCount;
        }
        #endregion

        #region 导出主表数据
        /// <summary>
        /// 导出主表数据
        /// </summary>
        /// <param name="myConfig">应用的配置信息</param>
        /// <returns>返回备份数据的记录数</returns>
        private int ExportMainTableData(MBizConfig myConfig)
        {
            DataSet mydSet = null;
            // On any failure, including the column checks in CreateMainTableAndValidate, the
            // connection is closed before the exception is rethrown.
            try
            {
                //分页读取主表中增量的数据
                mydSet = this.ReadMainRecordByPage(myConfig);
            }
            catch (Exception ex)
            {
                //数据库操作失败，关闭连接
                myConfig.DbHelper.CloseConnect();
                throw ex;
            }

            //计算备份数据集的记录数
            int recordCount = 0;
            // Rows are summed over all pages. With MaxCount 2 and five kept rows, the pages hold
            // 2, 2 and 1 rows, giving 5.
            foreach (DataTable item in mydSet.Tables)
            {
                recordCount = recordCount + item.Rows.Count;
            }

            // An empty result writes nothing and does not touch the alias settings.
            if (recordCount == 0)
            {
                return recordCount;
            }
            else
            {
                //修改表的别名,历史表的别名为：{应用编码}_表别名_{备份批次}
                AliasManager.FormatTableAlias(mydSet, ref m_TableConfig);
                //导出备份数据集
                FileManage.Instance.WriteExportRecord(mydSet, myConfig, this.m_TableConfig);
                return recordCount;
            }
         }
        /// <summary>
        /// 分页读取主表中需要备份增量的数据
        /// </summary>
        /// <param name="myConfig">应用的配置信息</param>
        /// <returns>返回备份的数据集</returns>
        private DataSet ReadMainRecordByPage(MBizConfig myConfig)
        {
            //需要备份增量的数据
            string sql = string.Format(
                @"SELECT * FROM {0}", this.m_TableConfig.TableName);

            //创建返回目标数据集
            DataSet myDSet = new DataSet("DataSet");
            //当前备份的表
            DataTable curTable = null;
            // myEmptyTable is filled after the callback is defined but before the reader runs. The
            // callback captures the variable itself, so it sees the loaded schema.
            DataTable myEmptyTable = null;
            // The page counter is appended to the table name, giving names such as the table name
            // followed by 0, 1 and 2.
            System.Int32 tablIndex = 0;
            //创建表的备份缓存
            MBackupCache mainCache = new MBackupCache();
            mainCache.TableName = this.m_TableConfig.TableName;
            // The main cache is registered before any child table is read, because
            // ReadSubRecordByPage looks up the parent cache by table name and throws if it is
            // absent.
            this.m_BackupCache.Add(mainCache);

            #region 读取数据并放置到数据集中
            ReadDataReaderEventHandle readProc = delegate(IDataReader myReader, ref bool isContinue)
            {
                isContinue = true;
                // A new page is started on the first row read and after each full page, even when
                // that row is then skipped, so a page can end up empty. For the same reason, the
                // column checks run only once a row arrives.
                if (curTable == null)
                {
                    curTable = CreateMainTableAndValidate(myEmptyTable, tablIndex);
                    myDSet.Tables.Add(curTable);
                    tablIndex++;
                }

                //判断是否需要备份
                bool isBackup = IsNeedBackup(myReader);
                //此时间段备份的数据在历史表中已经存在，不需要备份
                if (!isBackup) return;

                DataRow curRow = curTable.NewRow();
                // Values are copied by position, so the reader's columns must be in the same order
                // as the select * schema cloned into the page.
                for (int index = 0; index < myReader.FieldCount; index++)
                {
                    curRow[index] = myReader.GetValue(index);
                }
                curTable.Rows.Add(curRow);

                //记录备份表的主键值
                string curPrimaryValue = myReader[this.m_TableConfig.PrimaryKey].ToString();
                // Keys are stored as strings, so child foreign keys are matched by their ToString
                // text.
                mainCache.PrimaryValues.Add(curPrimaryValue);

                // An equality test is enough because a page grows by exactly one row at a time.
                if (curTable.Rows.Count == m_TableConfig.MaxCount)
                {
                    //如果数据记录输到达分页最大值，置为null，等待下一次分页
                    curTable = null;
                }
            };
            //结束-读取数据并放置到数据集中
            #endregion

            //先获取空的表结构
            myEmptyTable = this.CreateEmptyTabble(myConfig, this.m_TableConfig.TableName);
            myConfig.DbHelper.ExecuteDataReader(readProc, sql);

            //如果记录数为0，则自动追加当前备份表的表结构
            if (myDSet.Tables.Count == 0) myDSet.Tables.Add(myEmptyTable);

            return myDSet;
        }
        /// <summary>
        /// 创建表的结构，但不包含数据
        /// </summary>
        /// <param name="myConfig">应用的配置信息</param>
        /// <param name="tableName">表名</param>
        /// <returns>返回表的结构的表对象</returns>
        private DataTable CreateEmptyTabble(MBizConfig myConfig, string tableName)
        {
            //这里不能使用“select top 0 * from”，因为要包括来自子表的外键字段
            string sql = string.Format(@"select * from {0} where (1=2)", tableName);
            DataTable emptyTble = myConfig.DbHelper.GetDataTable(sql);
            return emptyTble;
        }
        /// <summary>
        /// 创建主表存储数据对象，并校验业务必须字段：日期字段和唯一字段
        /// </summary>
        /// <param name="myEmptyTable">基础内存表</param>
        /// <returns>返回主表对象</returns>
        private DataTable CreateMainTableAndValidate(DataTable myEmptyTable, int myTablIndex)
        {
            // Clone copies the columns and constraints but no rows, so each page starts empty with
            // the full schema.
            DataTable tble = myEmptyTable.Clone();
            tble.TableName = this.m_TableConfig.TableName + myTablIndex.ToString();

            //校验日期字段
            if (!tble.Columns.Contains(this.m_TableConfig.BizDateField))
            {
                string errInfo = string.Format(
                    Resources.H_003, this.m_TableConfig.TableName, this.m_TableConfig.BizDateField);
                throw new DataManageException(errInfo, ExceptionType.LogicalError);
            }

            //校验唯一编码字段
            if (!tble.Columns.Contains(this.m_TableConfig.PrimaryKey))
            {
                string errInfo = string.Format(
                    Resources.H_004, this.m_TableConfig.TableName, this.m_TableConfig.PrimaryKey);
                throw new DataManageException(errInfo, ExceptionType.LogicalError);
            }

            return tble;
        }
        /// <summary>
        /// 是否需要备份
        /// </summary>
        /// <param name="myReader">记录行对象</param>
        /// <returns>返回是否需要备份的布尔值</returns>
        private bool IsNeedBackup(IDataReader myReader)
        {
            //获取日期字段的值
            object objDate = myReader[this.m_TableConfig.BizDateField];
            if (objDate == null) return false;

            //将日期字段的值转换为日期格式
            DateTime curDate = objDate is DateTime ? (DateTime)objDate : DateTime.MinValue;
            // A datetime value is used as it is; any other value is parsed from its text form using
            // the current culture, so a text column holding dates is handled like a datetime column.
            bool isDate = objDate is DateTime || DateTime.TryParse(objDate.ToString(), out curDate);
            // A value that is neither a DateTime nor text that parses as one is kept, so rows
            // whose date cannot be read are backed up rather than dropped.
            if (!isDate) return true;

            //此时间段备份的数据在历史表中已经存在，不需要备份
            if (curDate <= this.m_BizStartTime) return false;

            //设定了备份结束时间，超出备份范围，不需要备份
            if (this.m_BizEndTime != DateTime.MinValue && curDate > this.m_BizEndTime) return false;

            // With a start of 10:00 and an end of 12:00, a row at 10:00 is skipped, rows at 10:01
            // and 12:00 are kept, and a row at 12:01 is skipped.
            return true;
        }
        #endregion

        #region 导出子表数据
        /// <summary>
        /// 导出子表数据
        /// </summary>
        /// <param name="myConfig">应用的配置信息</param>
        /// <param name="myBizTable">子表的配置信息</param>
        private void ExportSubTableData(MBizConfig myConfig, MBizTable myBizTable)
        {
            DataSet mydSet = null;
            // Failures are handled as for the main table: the connection is closed, then the
            // exception is rethrown.
            try
            {
                //分页读取子表中增量的数据
                mydSet = this.ReadSubRecordByPage(myConfig, myBizTable);
            }
            catch (Exception ex)
            {
                //数据库操作失败，关闭连接
                myConfig.DbHelper.CloseConnect();
                throw ex;
            }

            //计算备份数据集的记录数
            int recordCount = 0;
            foreach (DataTable item in mydSet.Tables)
            {
                recordCount = recordCount + item.Rows.Count;
            }

            // When a child table yields nothing, its own children are not visited either, since
            // they would have no parent keys to match.
            if (recordCount == 0)
            {
                return;
            }
            else
            {
                //修改表的别名,历史表的别名为：{应用编码}_表别名_{备份批次}
                AliasManager.FormatTableAlias(mydSet, ref myBizTable);
                //导出备份数据集
                FileManage.Instance.WriteExportRecord(mydSet, myConfig, myBizTable);
            }

            #region 递归备份子表的子表数据
            // The recursion is depth first. A grandchild's ParentTableName points at this table,
            // whose cache ReadSubRecordByPage has just filled.
            if (myBizTable.SubTables != null)
            {
                foreach (MBizTable item in myBizTable.SubTables)
                {
                    this.ExportSubTableData(myConfig, item);
                }
            }
            #endregion
        }
        /// <summary>
        /// 分页读取子表中需要备份增量的数据
        /// </summary>
        /// <param name="myConfig">应用的配置信息</param>
        /// <param name="myBizTable">子表的配置信息</param>
        /// <returns>返回备份的数据集</returns>
        private DataSet ReadSubRecordByPage(MBizConfig myConfig, MBizTable myBizTable)
        {
            //需要备份增量的数据
            string sql = string.Format(
                @"SELECT * FROM {0}", myBizTable.TableName);

            //创建返回目标数据集
            DataSet myDSet = new DataSet("DataSet");
            //当前备份的表
            DataTable curTable = null;
            DataTable myEmptyTable = null;
            System.Int32 tablIndex = 0;
            //获取子表的缓存数据
            MBackupCache subCache = m_BackupCache.Find(myItem => myItem.TableName == myBizTable.TableName);
            // An existing cache is reused when the same table name appears more than once in the
            // tree, so its key list keeps growing across those reads.
            if (subCache == null)
            {
                //创建表的备份缓存
                subCache = new MBackupCache();
                subCache.TableName = myBizTable.TableName;
                this.m_BackupCache.Add(subCache);
            }
            //获取父表的缓存数据
            MBackupCache myParentCache = this.m_BackupCache.Find(myItem => 
                myItem.TableName == myBizTable.ParentTableName);
            // A parent cache exists only if the parent was read earlier in this run. A
            // ParentTableName that matches no table read so far stops the export here.
            if (myParentCache == null)
            {
                throw new DataManageException(ExceptionType.SystemError, "父表缓存数据不能为空");
            }

            #region 读取数据并放置到数据集中
            ReadDataReaderEventHandle readProc = delegate(IDataReader myReader, ref bool isContinue)
            {
                isContinue = true;
                if (curTable == null)
                {
                    curTable = CreateSubTableAndValidate(myBizTable, myEmptyTable, tablIndex);
                    myDSet.Tables.Add(curTable);
                    tablIndex++;
                }
                
                //子表的外键必须存在父表中，才能备份子表数据
                string fkValue = myReader[myBizTable.ForeignKey].ToString();
                // Rows whose foreign key text is not among the parent's kept keys are skipped, so
                // only children of backed-up parent rows are exported. Child tables have no date
                // filter of their own.
                if (!myParentCache.PrimaryValues.Contains(fkValue)) return;

                DataRow curRow = curTable.NewRow();
                for (int index = 0; index < myReader.FieldCount; index++)
                {
                    curRow[index] = myReader.GetValue(index);
                }
                curTable.Rows.Add(curRow);

                //记录备份表的主键值
                string curPrimaryValue = myReader[myBizTable.PrimaryKey].ToString();
                subCache.PrimaryValues.Add(curPrimaryValue);

                // Only the main table's MaxCount is raised from 0 in the constructor. A child with
                // MaxCount 0 never matches here, because a page always holds at least one row at
                // this point, so all of its rows stay in a single page.
                if (curTable.Rows.Count == myBizTable.MaxCount)
                {
                    //如果数据记录输到达分页最大值，置为null，等待下一次分页
                    curTable = null;
                }
            };
            //结束-读取数据并放置到数据集中
            #endregion

            //先获取空的表结构
            myEmptyTable = this.CreateEmptyTabble(myConfig, myBizTable.TableName);
            myConfig.DbHelper.ExecuteDataReader(readProc, sql);
            // Unlike the main table, no bare schema is added when nothing was read, so an empty
            // child gives an empty dataset and a count of zero.
            return myDSet;
        }
        /// <summary>
        /// 创建子表存储数据对象，并校验业务必须字段：唯一字段和外键字段
        /// </summary>
        /// <param name="myEmptyTable">基础内存表</param>
        /// <returns>返回子表对象</returns>
        private DataTable CreateSubTableAndValidate(MBizTable myConfig, DataTable myEmptyTable, int myTablIndex)
        {
            DataTable tble = myEmptyTable.Clone();
            tble.TableName = myConfig.TableName + myTablIndex.ToString();

            //子表必须包含外键，才能检索父表中对应的记录
            if (!tble.Columns.Contains(myConfig.PrimaryKey))
            {
                string errInfo = string.Format(
                    Resources.H_004, myConfig.TableName, myConfig.PrimaryKey);
                throw new DataManageException(errInfo, ExceptionType.LogicalError);
            }

            // The foreign key column is needed for the parent-key match in the read callback.
            if (!tble.Columns.Contains(myConfig.ForeignKey))
            {
                string errInfo = string.Format(
                    Resources.H_005, myConfig.TableName, myConfig.ForeignKey);
                throw new DataManageException(errInfo, ExceptionType.LogicalError);
            }

            return tble;
        }
        #endregion

    }
}
