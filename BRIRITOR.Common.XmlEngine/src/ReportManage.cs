/*
 * Entry point for writing XML reports from templates and reading them back. The CreateXmlReport
 * overloads check their arguments and ask GetCreateInstance for a writer. That writer gets this
 * manager's formatting settings, plus the load callbacks when the data source is a condition
 * string, and returns the report bytes. The ImportXmlReport overloads build an importer through
 * GetImportInstance and give it all the callbacks, the settled values and the update mode. After
 * the import they keep its ReportSource. The callback getters throw when nothing is assigned, so
 * set the handlers that a call needs before making it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using BRIRITOR.Common.XmlEngine;
using BRIRITOR.Common.XmlEngine.Model;
using BRIRITOR.Common.XmlEngine.Properties;
using BRIRITOR.Common.XmlEngine.TemplateBll;
using BRIRITOR.Common.XmlEngine.ReportBll;
using BRIRITOR.Common.XmlEngine.ReportBll.ReadFromDB;
using BRIRITOR.Common.XmlEngine.ReportBll.WriteToDB;

namespace BRIRITOR.Common.XmlEngine
{
    /// <summary>
    /// 报表样式管理类
    /// 1.添加数据更新前接口以便由使用者执行自己的本地化解密程序
    /// </summary>
    public sealed class ReportManage
    {
        /// <summary>
        /// 
        /// </summary>
        bool m_CreatEmptyNode = false;
        /// <summary>
        /// 换行
        /// </summary>
        Formatting m_Formatting = Formatting.Indented;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReportManage()
        {
            // Inserts and updates are the default write mode for imports until a caller changes
            // DataUpdateMode.
            DataUpdateMode = ReportUpdateType.IU;
            // ExtendNodeRule starts as a non-null rule object, so writers and readers get a usable
            // rule even if callers never set one.
            ExtendNodeRule = new MExtendNodeRule();
        }

        #region 公开方法参数
        /// <summary>
        /// 是否生成空节点
        /// </summary>
        public bool CreatEmptyNode
        {
            // The value is read when each writer is created, so a change applies to the next
            // export.
            get { return m_CreatEmptyNode; }
            set { m_CreatEmptyNode = value; }
        }
        /// <summary>
        /// 对报表数据额外扩展节点命名规则
        /// </summary>
        public MExtendNodeRule ExtendNodeRule { get; set; }
        /// <summary>
        /// 换行
        /// </summary>
        public Formatting Formatting
        {
            // The value is copied to the writer at creation time, in the same way as
            // CreatEmptyNode.
            get { return m_Formatting; }
            set { m_Formatting = value; }
        }
        /// <summary>
        /// 获取或设置从XML导入数据时的写入模式
        /// </summary>
        public ReportUpdateType DataUpdateMode { get; set; }
        #endregion

        #region 事件委托
        /// <summary>
        /// LoadData事件
        /// </summary>
        LoadDataHandle m_OnLoadData;
        /// <summary>
        /// GetRecordCount事件
        /// </summary>
        RecordCountHandle m_OnGetRecordCount;
        /// <summary>
        /// UpData事件
        /// </summary>
        UpdateDataSetHandle m_OnUpdateData;

        /// <summary>
        /// LoadData数据加载事件
        /// </summary>
        public LoadDataHandle OnLoadData
        {
            get
            {
                // The getter throws instead of returning null, so the factory methods that read
                // this property fail before any report work starts.
                if (m_OnLoadData == null)
                    throw new ReportEngineException(String.Empty, "OnLoadData");
                return m_OnLoadData;
            }
            set { m_OnLoadData = value; }
        }
        /// <summary>
        /// Update数据保存事件
        /// </summary>
        public UpdateDataSetHandle OnUpdateData
        {
            get
            {
                // Every import reads this property in GetImportInstance, so an import fails here
                // when no save handler is assigned.
                if (m_OnUpdateData == null)
                    throw new ReportEngineException(String.Empty, "OnUpdateData");
                return m_OnUpdateData;
            }
            set { m_OnUpdateData = value; }
        }

        /// <summary>
        /// BeforeUpdate数据加载事件
        /// </summary>
        public BeforeUpdateDataHandle BeforeUpdateData { get; set; }
        #endregion

        /// <summary>
        /// GetRecordCount记录统计事件
        /// </summary>
        public RecordCountHandle OnGetRecordCount
        {
            get
            {
                // Like OnUpdateData, every import reads this property, so it must be assigned
                // before ImportXmlReport is called.
                if (m_OnGetRecordCount == null)
                    throw new ReportEngineException(String.Empty, "OnGetRecordCount");
                return m_OnGetRecordCount;
            }
            set { m_OnGetRecordCount = value; }
        }

        /// <summary>
        /// 字节流读取事件（用于相对物理路径的文件导出情况）
        /// </summary>
        public ReadByteDataHandle OnReadByteData { get; set; }

        /// <summary>
        /// 导入XML报表时返回的最后一条记录格式化处理后的所有输入内容
        /// </summary>
        public ImportSource ReportSource { get; private set; }

        #region 私有方法
        /// <summary>
        /// 工厂模式初始化读取样式对象
        /// </summary>
        ICreateReport GetCreateInstance(BRIRITOR.Common.XmlEngine.IReportTemplate templetTable, SourceFromTypes mySourceType)
        {
            ICreateReport myReport = null;

            //实例化对象
            if (templetTable is TempletNode)
            {
                // Only TempletNode-based templates get a writer, and any other IReportTemplate
                // raises ERR015.
                myReport = new CreateXmlReportByXml();
            }
            else
                throw new ReportEngineException(Resources.ERR015, ExceptionType.Logic);

            #region 赋默认属性

            // These settings are copied for every source type, so all writers share the manager's
            // node, naming and indentation options.
            myReport.CreatEmptyNode = CreatEmptyNode;
            myReport.ExtendNodeRule = ExtendNodeRule;
            myReport.Formatting = Formatting;

            // Only condition-based exports read OnLoadData. Dictionary, object and DataSet exports
            // therefore work without a load handler, and OnReadByteData may stay null for them.
            if (mySourceType == SourceFromTypes.Condition)
            {
                myReport.OnLoadData = OnLoadData;
                myReport.OnReadByteData = OnReadByteData;
            }
            #endregion

            return myReport;
        }
        /// <summary>
        /// 工厂模式初始化导入对象
        /// </summary>
        IImportReport GetImportInstance(BRIRITOR.Common.XmlEngine.IReportTemplate templetTable)
        {
            IImportReport myImport = null;

            //实例化对象
            if (templetTable is TempletNode)
            {
                myImport = new ImportFromXmlReport();
            }
            else
                throw new ReportEngineException(Resources.ERR015, ExceptionType.Logic);

            #region 赋默认属性

            // The three getters run here and throw if unset, while BeforeUpdateData is a plain
            // property and may be passed on as null.
            myImport.OnLoadData = OnLoadData;
            myImport.OnGetRecordCount = OnGetRecordCount;
            myImport.OnUpdateData = OnUpdateData;
            myImport.BeforeUpdateData = BeforeUpdateData;

            #endregion

            return myImport;
        }
        #endregion

        #region 导出XmlReport
        /// <summary>
        /// 根据报表样式和数据源输入条件写出xml报表
        /// </summary>
        public byte[] CreateXmlReport(BRIRITOR.Common.XmlEngine.IReportTemplate templetTable, string condition,
            Dictionary<string, string> settledValues, Dictionary<string, string> tableFilter = null)
        {
            if (templetTable == null)
                throw new ReportEngineException(ExceptionType.DataTransferError, "templete");
            // Condition-based exports need a non-empty condition, because the data comes from the
            // load callback using that condition.
            if (string.IsNullOrEmpty(condition))
                throw new ReportEngineException(ExceptionType.DataTransferError, "condition");

            //为了保护数据库受过分攻击，查询条件必须包括主键参数
            if (!condition.Contains("="))//老版本都是用主键作为查询主体 条件不包含=号的情况
            {
                // A condition without '=' is rewritten as a primary key comparison using the main
                // table's key field.
                TempleteConfig myConfig = templetTable as TempleteConfig;
                string field = myConfig.GetMainTablePrimaryField();
                // A condition without '=' is taken as a primary key value. Example: key field ID
                // and condition A'1 give "ID = 'A''1'" (the loader adds the WHERE). If the template
                // has no primary field, the value is passed on unchanged.
                if (!string.IsNullOrEmpty(field))
                    condition = string.Format("{0} = '{1}'", field, condition.Replace("'", "''"));
            }

            // The Condition source type makes the writer receive OnLoadData, so that handler must
            // be assigned before this overload is called.
            ICreateReport myReport = GetCreateInstance(templetTable, SourceFromTypes.Condition);

            Byte[] myResult = myReport.WriteXmlReport(templetTable, condition, settledValues, tableFilter);
            return myResult;
        }
        /// <summary>
        /// 根据报表样式和数据源字典写出xml报表
        /// </summary>
        public byte[] CreateXmlReport(BRIRITOR.Common.XmlEngine.IReportTemplate templetTable, Dictionary<string, object> reportSource, Dictionary<string, string> settledValues)
        {
            if (templetTable == null)
                throw new ReportEngineException(ExceptionType.DataTransferError, "templete");
            if (reportSource == null)
                throw new ReportEngineException(ExceptionType.DataTransferError, "reportSource");

            // With a Dictionary source no load callbacks are copied, and the writer takes all its
            // values from reportSource.
            ICreateReport myReport = GetCreateInstance(templetTable, SourceFromTypes.Dictionary);
            Byte[] myResult = myReport.WriteXmlReport(templetTable, reportSource, settledValues);
            return myResult;
        }
        /// <summary>
        /// 根据报表样式和数据源对象写出xml报表
        /// </summary>
        public byte[] CreateXmlReport(BRIRITOR.Common.XmlEngine.IReportTemplate templetTable, object objectSource, Dictionary<string, string> settledValues)
        {
            if (templetTable == null)
                throw new ReportEngineException(ExceptionType.DataTransferError, "templete");
            if (objectSource == null)
                throw new ReportEngineException(ExceptionType.DataTransferError, "objectSource");

            ICreateReport myReport = GetCreateInstance(templetTable, SourceFromTypes.Object);
            Byte[] myResult = myReport.WriteXmlReport(templetTable, objectSource, settledValues);
            return myResult;
        }
        /// <summary>
        /// 根据报表样式和数据源DataSet写出xml报表(支持主从关系)
        /// </summary>
        public byte[] CreateXmlReport(BRIRITOR.Common.XmlEngine.IReportTemplate templetTable, DataSet dataSource, Dictionary<string, string> settledValues)
        {
            if (templetTable == null)
                throw new ReportEngineException(ExceptionType.DataTransferError, "templete");
            if (dataSource == null)
                throw new ReportEngineException(ExceptionType.DataTransferError, "dataSource");

            // A DataSet source uses the same Object source type, so it gets the same settings as
            // the object overload and no load callbacks.
            ICreateReport myReport = GetCreateInstance(templetTable, SourceFromTypes.Object);
            Byte[] myResult = myReport.WriteXmlReport(templetTable, dataSource, settledValues);
            return myResult;
        }
        #endregion

        #region 导入XmlReport
        /// <summary>
        /// 根据报表样式导入xml报表
        /// </summary>
        /// <param name="templetTable">模板</param>
        /// <param name="fileName">文件路径</param>
        /// <param name="settledValues">手工给定的字段对照汇总表</param>
        public void ImportXmlReport(BRIRITOR.Common.XmlEngine.IReportTemplate templetTable, string fileName, Dictionary<string, string> settledValues)
        {
            if (templetTable == null)
                throw new ReportEngineException(ExceptionType.DataTransferError, "templete");
            if (string.IsNullOrEmpty(fileName))
                throw new ReportEngineException(ExceptionType.DataTransferError, "fileName");

            // The settled values and the update mode are set on the importer before the import
            // runs, so they apply to every record it writes.
            IImportReport myBll = GetImportInstance(templetTable);
            myBll.SettledValues = settledValues;
            myBll.DataUpdateMode = DataUpdateMode;
            myBll.ImportXmlReport(templetTable, fileName);
            // ReportSource is replaced after each successful import. If the import throws, the
            // value from the previous import stays.
            ReportSource = myBll.ReportSource;
        }
        /// <summary>
        /// 根据报表样式导入xml报表
        /// </summary>
        /// <param name="templetTable">模板</param>
        /// <param name="reportContent">文件流</param>
        /// <param name="settledValues">手工给定的字段对照汇总表</param>
        public void ImportXmlReport(BRIRITOR.Common.XmlEngine.IReportTemplate templetTable, Byte[] reportContent, Dictionary<string, string> settledValues)
        {
            if (templetTable == null)
                throw new ReportEngineException(ExceptionType.DataTransferError, "templete");
            if (reportContent == null)
                throw new ReportEngineException(ExceptionType.DataTransferError, "buffer");

            IImportReport myBll = GetImportInstance(templetTable);
            myBll.SettledValues = settledValues;
            myBll.DataUpdateMode = DataUpdateMode;
            myBll.ImportXmlReport(templetTable, reportContent);
            // The byte-array overload ends the same way, so ReportSource always reflects the
            // latest completed import of either kind.
            ReportSource = myBll.ReportSource;
        }

        /// <summary>
        /// 读取XML报表到DataSet中
        /// </summary>
        /// <param name="templetTable"></param>
        /// <param name="reportContent"></param>
        public DataSet ReadFromXmlReport(BRIRITOR.Common.XmlEngine.IReportTemplate templetTable, byte[] reportContent)
        {
            // This read does not go through the factories, so it needs no callbacks and does no
            // template type check. Only ExtendNodeRule is copied, and null arguments are not
            // rejected here.
            ImportToDataSet myBll = new ImportToDataSet();
            myBll.ExtendNodeRule = ExtendNodeRule;
            DataSet myResult = myBll.ReadFromXmlReport(templetTable, reportContent);
            return myResult;
        }
        #endregion
    } //end class
}
