/*
 * Routes each report data request to one of four sources, chosen by the constructor that ran: a
 * SQL condition, an imported dictionary, an object graph or a DataSet. Each constructor sets
 * m_SourceType, builds a FieldValueManage for field values and only the matching backend, leaving
 * the other three backend fields null. GetReportSource switches on m_SourceType, so it only ever
 * calls the backend that was built. The SQL-loading and byte-reading callbacks are stored here and
 * passed on to the condition backend and the field manager. For a condition source, OnLoadData
 * must be assigned before GetReportSource is called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BRIRITOR.Common.XmlEngine.Properties;
using BRIRITOR.Common.XmlEngine.Model;

namespace BRIRITOR.Common.XmlEngine.ReportBll
{
    /// <summary>
    /// 数据管理类
    /// 负责各种数据(Sql条件\对象\导入\数据集)的管理及字段相关的计算
    /// </summary>
    internal class SourceManage
    {
        //数据来源
        private SourceFromTypes m_SourceType;
        //数据加载事件
        private LoadDataHandle m_OnLoadData;
        //字节数组加载事件
        private ReadByteDataHandle m_OnReadByteData;
        //数据导入类
        private SourceMangeByImport m_ImportDataInstance;
        //SQL条件类
        private SourceManageByCondition m_ConditionDataInstance;
        //对象类
        private SourceMangeByObject m_ObjectDataInstance;
        //数据集类
        private SourceMangeByDataSet m_DataSetDataInstance;
        //字段类
        private FieldValueManage m_FieldInstance;
        #region 构造函数
        /// <summary>
        /// 构造函数(基于条件的报表数据源)
        /// </summary>
        /// <param name="condition">条件SQL</param>
        /// <param name="settledValues">公共字段的键值对</param>
        /// <param name="tableFilter">筛选表及条件的键值对（表名，条件）</param>
        public SourceManage(string condition,Dictionary<string,string> settledValues, Dictionary<string, string> tableFilter = null)
        {
            // The condition becomes the WHERE clause of the root table query; tableFilter maps
            // table names to DataView row filters that are applied after loading.
            m_SourceType = SourceFromTypes.Condition;
            m_FieldInstance = new FieldValueManage(m_SourceType, settledValues);
            m_ConditionDataInstance = new SourceManageByCondition(condition,tableFilter);
        }

        /// <summary>
        /// 构造函数(基于导入类型的报表数据源)
        /// </summary>
        /// <param name="reportSource">报表表单对应的数据源</param>
        /// <param name="settledValues">公共字段的键值对</param>
        public SourceManage(Dictionary<string, object> reportSource,Dictionary<string, string> settledValues)
        {
            // GetReportObjectData reads through m_ImportDataInstance, and only this constructor
            // creates it.
            m_SourceType = SourceFromTypes.Dictionary;
            m_FieldInstance = new FieldValueManage(m_SourceType,settledValues);
            m_ImportDataInstance = new SourceMangeByImport(reportSource);
        }

        /// <summary>
        /// 构造函数(基于对象类型的报表数据源)
        /// </summary>
        /// <param name="objectSource">数据对象</param>
        /// <param name="settledValues">公共字段的键值对</param>
        public SourceManage(object objectSource,Dictionary<string, string> settledValues)
        {
            // The object backend walks the whole object graph into DataTables here, once, inside
            // its own constructor.
            m_SourceType = SourceFromTypes.Object;
            m_FieldInstance = new FieldValueManage(m_SourceType,settledValues);
            m_ObjectDataInstance = new SourceMangeByObject(objectSource);
        }

        /// <summary>
        /// 构造函数(基于数据集类型的报表数据源)
        /// </summary>
        /// <param name="dataSource">数据集</param>
        /// <param name="settledValues">公共字段的键值对</param>
        public SourceManage(DataSet dataSource, Dictionary<string, string> settledValues)
        {
            // The DataSet is held by reference, so child lookups later set RowFilter on the
            // DefaultView of its own tables.
            m_SourceType = SourceFromTypes.DataSet;
            m_FieldInstance = new FieldValueManage(m_SourceType, settledValues);
            m_DataSetDataInstance = new SourceMangeByDataSet(dataSource);
        }
        #endregion

        #region 属性
        /// <summary>
        /// 根据条件加载数据的回调事件
        /// 回调参数为拼写好的Sql语句及表名，由宿主方执行并返回一个数据表。
        /// </summary>
        public LoadDataHandle OnLoadData
        {
            get
            {
                // Reading the callback before it is assigned throws instead of returning null, so
                // callers can invoke the result directly.
                if (m_OnLoadData == null)
                    throw new ReportEngineException("获取根据条件加载数据的事件,暂时未分配", ExceptionType.Error);
                return m_OnLoadData;
            }
            set
            {
                m_OnLoadData = value;
                // The callback is passed on only when the condition backend exists; for the other
                // source types it is just stored.
                if (m_ConditionDataInstance!=null)
                    m_ConditionDataInstance.OnLoadData = value;
            }
        }

        /// <summary>
        /// 根据字节数组加载图片的回调事件
        /// </summary>
        public ReadByteDataHandle OnReadByteData
        {
            get
            {
                return m_OnReadByteData;
            }
            set
            {
                m_OnReadByteData = value;
                // Every constructor creates m_FieldInstance, so the callback always reaches the
                // field manager that loads byte-array images.
                if (m_FieldInstance!=null)
                    m_FieldInstance.OnReadByteData = value;
            }
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 获取报表数据源
        /// </summary>
        /// <param name="myNode">报表控件模板节点</param>
        /// <param name="parentSource">父行数据</param>
        /// <returns></returns>
        public DataView GetReportSource(TempletNode myNode, DataRow parentSource)
        {
            // A null node gives null without touching any backend.
            if (myNode == null) return null;
            DataView dv = null;
            // Each case uses the backend created by the matching constructor; the backends for the
            // other cases are null.
            switch (m_SourceType)
            {
                case SourceFromTypes.Condition:
                    dv = m_ConditionDataInstance.GetReportSourceByCondition(myNode, parentSource);
                    break;
                case SourceFromTypes.Dictionary:
                    dv = m_ImportDataInstance.GetReportTableDataByImport(myNode, parentSource);
                    break;
                case SourceFromTypes.Object:
                    dv = m_ObjectDataInstance.GetReportTableDataByObject(myNode, parentSource);
                    break;
                case SourceFromTypes.DataSet:
                    dv = m_DataSetDataInstance.GetReportTableDataByDataSet(myNode, parentSource);
                    break;
            }
            // dv stays null if m_SourceType matches none of the cases.
            return dv;
        }

        /// <summary>
        /// 获取字段控件的值
        /// </summary>
        /// <param name="myNode"></param>
        /// <returns></returns>
        public object GetFieldValue(TempletNode myNode, object values)
        {
            // Delegates to FieldValueManage, which was built with this source type and the settled
            // key-value pairs.
            return m_FieldInstance.GetFieldValue(myNode,values);
        }

        /// <summary>
        /// 获取模板指定表对应的对象型数据源
        /// </summary>
        /// <param name="tableTemplet"></param>
        /// <returns></returns>
        public Dictionary<string, object> GetReportObjectData(TempletNode tableTemplet)
        {
            // A node with no bound table name gives null before the import backend is consulted.
            if (string.IsNullOrEmpty(tableTemplet.DataTableName))
                return null;
            // The result is the bound object's public properties keyed by lowercase name; a table
            // name missing from the imported dictionary throws a Warning-level exception.
            Dictionary<string, object> dicObjects = m_ImportDataInstance.GetReportObjectData(tableTemplet);
            return dicObjects;
        }
        #endregion
    }
}
