/*
 * Imports one XML report into the database. The XML is read from a file path or a byte array into
 * a DataSet. It is reshaped against a template: missing key columns are added, settled values
 * applied, child foreign keys maintained, unmapped columns dropped, the import flag added, and
 * tables and columns renamed to their database names. UpdateDataState then sets row states and
 * builds the delete SQL and business tables. These, with the root condition, go to
 * BeforeUpdateData and then OnUpdateData. The three helper instances are rebuilt on every import
 * and shared by the private steps. The steps must keep their order, because every step before
 * renaming finds tables and columns by their XML node names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Xml;

using BRIRITOR.Common.XmlEngine.Model;
using BRIRITOR.Common.XmlEngine.Properties;

namespace BRIRITOR.Common.XmlEngine.ReportBll.WriteToDB
{
	/// <summary>
	///	实现IImportReport接口类
	/// </summary>
	class ImportFromXmlReport : IImportReport
	{
		#region 成员变量

		/// <summary>
		/// 读取模板信息的实体类
		/// </summary>
		private TempletAnalyse m_TempletAnalyseInstance = null;

		/// <summary>
		/// 维护主子表关系的实体类
		/// </summary>
		private RelationValueManage m_RelationManageInstance = null;

		/// <summary>
		/// 需要维护数据状态的实体类
		/// </summary>
		private UpdateDataState m_StateManageInstance = null;

		/// <summary>
		/// 加载数据事件
		/// </summary>
		private LoadDataHandle m_OnLoadData = null;

		/// <summary>
		/// 更新数据事件
		/// </summary>
		private UpdateDataSetHandle m_OnUpdateData = null;

		/// <summary>
		/// 获取记录数事件
		/// </summary>
		private RecordCountHandle m_OnGetRecordCount = null;

		#endregion

		#region 构造函数

		/// <summary>
		/// 构造函数
		/// </summary>
		public ImportFromXmlReport()
		{
			// Every import uses the IU mode unless a caller changes DataUpdateMode before calling
			// ImportXmlReport.
			this.DataUpdateMode = ReportUpdateType.IU;
			// A single ImportSource lives for the life of this object. Each import overwrites its
			// fields, so callers read the latest import's results from it.
			this.ReportSource = new ImportSource();
		}

		#endregion

		#region IImportReport 成员

		/// <summary>
		/// 被设置的字段的名称和值
		/// </summary>
		public Dictionary<string, string> SettledValues { get; set; }

		/// <summary>
		/// 数据更新方式
		/// </summary>
		public ReportUpdateType DataUpdateMode { get; set; }

		/// <summary>
		/// 数据源信息类
		/// </summary>
		public ImportSource ReportSource { get; private set; }

		/// <summary>
		/// 加载数据事件
		/// </summary>
		public LoadDataHandle OnLoadData
		{
			get
			{
                // The getter throws instead of returning null. SubImportXmlReport reads this
                // property when wiring UpdateDataState, so a missing handler fails before any XML
                // is read.
                if (m_OnLoadData == null)
                    throw new ReportEngineException(Resources.H_001, ExceptionType.InvalidCall);

				return m_OnLoadData;
			}
			set
			{
				m_OnLoadData = value;
			}
		}

		/// <summary>
		/// 获取记录数事件
		/// </summary>
		public RecordCountHandle OnGetRecordCount
		{
			get
			{
                // Like OnLoadData, this getter is read during wiring at the start of
                // SubImportXmlReport, so an unassigned handler stops the import early.
                if (m_OnGetRecordCount == null)
                    throw new ReportEngineException(Resources.H_001, ExceptionType.InvalidCall);

				return m_OnGetRecordCount;
			}
			set
			{
				m_OnGetRecordCount = value;
			}
		}

		/// <summary>
		/// 更新数据事件
		/// </summary>
		public UpdateDataSetHandle OnUpdateData
		{
			get
			{
                // This getter is only read at the very end of SubImportXmlReport. An unassigned
                // handler therefore throws after all reshaping work is done and ReportSource is
                // filled.
                if (m_OnUpdateData == null)
                    throw new ReportEngineException(Resources.H_001, ExceptionType.InvalidCall);

				return m_OnUpdateData;
			}
			set
			{
				m_OnUpdateData = value;
			}
		}

		/// <summary>
		/// 更新数据前事件
		/// </summary>
		public BeforeUpdateDataHandle BeforeUpdateData { get; set; }

		#endregion

		#region 读取内嵌XML文档为DataSet

		/// <summary>
		/// 读取内嵌XML文档为DataSet
		/// </summary>
		/// <param name="sender">要读取的XML文档路径或字节数组</param>
		/// <returns>树型结构的DataSet</returns>
		private DataSet ReadXmlDataSet(object sender)
		{
			DataSet myDataSet = new DataSet();
			// A non-empty string is treated as a path. Anything else goes to the byte-array
			// branch. The public entry points reject an empty path and a null array before
			// reaching here.
			string sourceFile = sender as string;

			XmlReaderSettings settings = new XmlReaderSettings();
			// A document containing a DTD makes the reader throw an XmlException, and with no
			// resolver no external resource is loaded.
			settings.DtdProcessing = DtdProcessing.Prohibit;
			settings.XmlResolver = null;

            // 通过路径访问XML
			if (!string.IsNullOrEmpty(sourceFile))
			{
				using (XmlReader reader = XmlReader.Create(sourceFile, settings))
					myDataSet.ReadXml(reader);
			}
            
            // 通过流访问XML
			else
			{
				byte[] byteXml = sender as byte[];
				MemoryStream xmlStream = new MemoryStream(byteXml);
				using (XmlReader reader = XmlReader.Create(xmlStream, settings))
					myDataSet.ReadXml(reader);
			}

            // 将源报表设定到ImportSource的数据源里
			ReportSource.ReportDataSet = myDataSet;

			// The same instance stored in ReportSource.ReportDataSet is returned, and the caller
			// wraps it in a using block.
			return myDataSet;
		}

		#endregion


		#region 将指定数据结构的XML文档的内容保存到数据库

		/// <summary>
		/// 将指定数据结构的XML文档的内容保存到数据库
		/// </summary>
		/// <param name="tableTemplet">数据结构模板类</param>
		/// <param name="source">要读取的包含了数据的DataSet，或能转换为DataSet的对象(路径或流)，DataSet的表名和字段名可以不同</param>
		private void SubImportXmlReport(TempleteConfig tableTemplet, object source)
		{
			// These three fields are reassigned on every call and then read by the private steps
			// below, so those steps only work inside this method.
			m_TempletAnalyseInstance = new TempletAnalyse(tableTemplet);
			m_RelationManageInstance = new RelationValueManage(m_TempletAnalyseInstance.TableCollect);
			m_StateManageInstance = new UpdateDataState(tableTemplet, m_TempletAnalyseInstance.TableCollect);

			// Reading the properties here invokes their throwing getters, so a caller that never
			// assigned OnGetRecordCount or OnLoadData gets an exception at this point.
			m_StateManageInstance.OnGetRecordCount = this.OnGetRecordCount;
			m_StateManageInstance.OnLoadData = this.OnLoadData;

			// MainTableName is taken from the template, not from the XML.
			ReportSource.MainTableName = tableTemplet.MainTableName;

            // 读出XML到DataSet
			using (DataSet myDataSet = this.ReadXmlDataSet(source))
			{
                // 清除XML里任何数据关系
				myDataSet.Relations.Clear();

                // 转换所有二进制字段（XML里的base64Binary类型转换为SqlDbType.VarBinary类型）
                FieldValueManage fieldManage = new FieldValueManage();
				// This runs before SetTableAndFieldName, while table names still equal the
				// TableCollect keys. Clearing the relations first lets later steps remove relation
				// columns, which ADO.NET refuses while a DataRelation uses them.
				fieldManage.SwitchBinaryFieldType(myDataSet, m_TempletAnalyseInstance.TableCollect);

                // 检查主键字段是否存在，如不存在自动创建主键字段
				this.SetTablePrimaryColumn(myDataSet);

                // 设置被设置的字段
				this.SetSettledColumnValues(myDataSet);

                // 维护子表的外键字段值
				m_RelationManageInstance.SetChildTableRelationFieldValue(myDataSet);

                // 删除多余字段（子表关联字段）和不定义字段
				this.DeleteSurplusField(myDataSet);

                // 设置导入标记字段默认值（初始值为"0"）
				// After the removal above, which drops every column that maps to no node.
				this.SetUpdateSign(myDataSet, tableTemplet);

                // 设置表名和字段名
				this.SetTableAndFieldName(myDataSet);

                // 维护DataSet里需要进行入库处理的数据行的状态
				m_StateManageInstance.UpdateImportDataRowState(myDataSet, this.DataUpdateMode);

                // 获取根结点的导入条件
				string id;
				// Called only after UpdateImportDataRowState has marked the rows. The business id
				// comes back through the out parameter.
				ReportSource.ImportCondition = m_StateManageInstance.GetRootTableCondition(myDataSet, out id);
				ReportSource.BusinessId = id;
				// ReportSource receives the same delete SQL collection and table collection that
				// are later passed to OnUpdateData.
				ReportSource.ImportSqlCollect = m_StateManageInstance.DeleteSqlCollect;
				ReportSource.ImportTableCollect = m_StateManageInstance.BusinessTables;

                // 操作数据前的处理
				if (BeforeUpdateData != null)
				{
					// The handler sees the root condition before any database write.
					bool blnUpdate = BeforeUpdateData(ReportSource.ImportCondition);
					// Returning false skips OnUpdateData. ReportSource has already been filled
					// with this import's condition, id, SQL and tables.
					if (blnUpdate == false)
						return;
				}

                // 用指定的连接和事件处理器组合操作更新DataSet里的数据
				OnUpdateData(m_StateManageInstance.DeleteSqlCollect, m_StateManageInstance.BusinessTables, ReportSource.ImportCondition);
			}
		}

		#endregion


		/// <summary>
		/// 检查主键字段是否存在，如果不存在自动创建主键字段（DataTable的ID值）
		/// </summary>
		/// <param name="myDataSet">待检查的DataSet</param>
		private void SetTablePrimaryColumn(DataSet myDataSet)
		{
			// Tables are matched by their XML names, so this must run before renaming. Tables
			// without a template node keep their columns unchanged.
			foreach (DataTable myTable in myDataSet.Tables)
			{
                // 模板中不存在该表，忽略
				if (!m_TempletAnalyseInstance.TableCollect.ContainsKey(myTable.TableName))
					continue;

				TempletNode myNode = m_TempletAnalyseInstance.TableCollect[myTable.TableName];
				// Adds and fills any primary columns the node declares that are absent from this
				// table.
				this.SetDefaultPrimaryColumnValue(myTable, myNode);
			}
		}

		/// <summary>
		/// 检查主键字段是否存在，如果不存在自动创建主键字段
		/// </summary>
		/// <param name="myTable">待检查的表</param>
		/// <param name="myNode">映射的模板配置树的结点</param>
		private void SetDefaultPrimaryColumnValue(DataTable myTable, TempletNode myNode)
		{
			// Only missing key columns are created. A key column already present in the XML keeps
			// its values, even empty ones.
			List<TempletNode> myList = myNode.GetPrimaryNodes();
			for (int i = 0; i < myList.Count; i++)
			{
				if (myTable.Columns.Contains(myList[i].NodeName))
					continue;

				// The column has no DefaultValue. Each existing row gets its own value from the
				// loop below; for example, three rows receive three different GUID strings.
				DataColumn myColumn = new DataColumn(myList[i].NodeName);
				myTable.Columns.Add(myColumn);

				// 自动为主键字段赋值
				for (int iRow = 0; iRow < myTable.Rows.Count; iRow++)
					myTable.Rows[iRow][myList[i].NodeName] = Guid.NewGuid().ToString();
			}
		}

		/// <summary>
		/// 设置被设置的字段
		/// </summary>
		/// <param name="myDataSet">代添加被设置字段的数据集</param>
		private void SetSettledColumnValues(DataSet myDataSet)
		{
			// 如果没有被设置字段，直接返回
			if (m_TempletAnalyseInstance.ImportSettledFields == null || m_TempletAnalyseInstance.ImportSettledFields.Count == 0)
				return;

			// 如果有被设置字段，确保已经被赋值
			if (this.SettledValues == null || this.SettledValues.Count == 0)
                throw new ReportEngineException(ExceptionType.SettledValuesNull, Resources.X_001);

			// Keys are XML table names. Settled fields for a table that is absent from the DataSet
			// are skipped without error.
			foreach (string tableName in m_TempletAnalyseInstance.ImportSettledFields.Keys)
			{
				if (!myDataSet.Tables.Contains(tableName))
					continue;

				DataTable myTable = myDataSet.Tables[tableName];
				// Settled columns are named by NodeName here and get their database names later in
				// SetTableAndFieldName.
				this.SubSetSettledColumnValues(tableName,myTable);
			}
		}

		/// <summary>
		/// 为指定表设置被设置字段的值
		/// </summary>
		/// <param name="tableName">表名</param>
		/// <param name="myTable">数据库表</param>
		private void SubSetSettledColumnValues(string tableName,DataTable myTable)
		{
			// If the XML already carries the column, its own values are kept and the settled value
			// is not applied.
			foreach (TempletNode node in m_TempletAnalyseInstance.ImportSettledFields[tableName])
			{
				if (myTable.Columns.Contains(node.NodeName))
					continue;

				// 未提供该被设置字段的值
				if (!this.SettledValues.ContainsKey(node.DataProperty))
                {
					// Throws FieldInexistence when a settled field of a present table has no entry
					// in SettledValues, looked up by its DataProperty.
					string msg = string.Format(Resources.H_001, node.DataProperty);
                    throw new ReportEngineException(msg, ExceptionType.FieldInexistence);
                }

				DataColumn myColumn = new DataColumn(node.NodeName);
				// Adding a column with a DefaultValue to a table fills that value into every row
				// already in the table, so all imported rows get the settled value.
				myColumn.DefaultValue = this.SettledValues[node.DataProperty];
				myTable.Columns.Add(myColumn);
			}
		}

		/// <summary>
		/// 设置表名和字段名（多余的字段在这里去掉）
		/// </summary>
		private void SetTableAndFieldName(DataSet myDataSet)
		{
			// Iterates template keys, which are XML node names. DataTableCollection's indexer
			// returns null for an absent name, which the next check skips.
			foreach (string tableName in m_TempletAnalyseInstance.TableCollect.Keys)
			{
                // 没有数据，忽略
				DataTable myTable = myDataSet.Tables[tableName];
				if (myTable == null)
					continue;

				TempletNode myNode = m_TempletAnalyseInstance.TableCollect[tableName];
				// After this rename the table no longer matches its TableCollect key. Any step
				// that looks tables up by XML name must run earlier.
				myTable.TableName = myNode.DataTableName;
				// Only columns named in the node's Items can be renamed.
				this.SetColumnName(myTable, myNode.Items);
			}
		}

		/// <summary>
		/// 循环设置表头字段名称（XML字段到DataBase列名的映射）
		/// </summary>
		/// <param name="myTable">数据库表（带修改的）</param>
		/// <param name="nodeCollect">映射的模板配置树的结点集合</param>
		private void SetColumnName(DataTable myTable, List<TempletNode> nodeCollect)
		{
			// Holds the database names already given out in this table, so the first node mapped
			// to a DataProperty wins. For example, if nodes A and B both map to Code, A becomes
			// Code and B's column is removed.
			List<string> nameCollect = new List<string>();
			foreach (TempletNode node in nodeCollect)
			{
                // 字段已经不存在，忽略
				if (!myTable.Columns.Contains(node.NodeName))
					continue;

                // 字段类型不存在，忽略
				if (string.IsNullOrEmpty(node.DataProperty))
					continue;

                // 业务表主键列由系统自动生成，不需要改变
                if (node.DataProperty.IndexOf(RelationValueManage.BusinessTablePrimaryKey) >= 0)
                    continue;

                // 改变名称
				if (nameCollect.Contains(node.DataProperty))
					myTable.Columns.Remove(node.NodeName);
				else
				{
					// A node is renamed only if its column exists, its DataProperty is non-empty
					// and does not contain BusinessTablePrimaryKey. Otherwise it keeps its XML
					// name.
					myTable.Columns[node.NodeName].ColumnName = node.DataProperty;
					nameCollect.Add(node.DataProperty);
				}
			}
		}

		/// <summary>
		/// 设置是否导入成功的标记字段的默认值为0
		/// </summary>
		private void SetUpdateSign(DataSet myDataSet, TempleteConfig tableTemplet)
		{
            // With no template tables there is no root node to use.
            if (m_TempletAnalyseInstance.TableCollect.Count == 0)
                return;

			// An empty UpdateFieldName means the template has no import flag, and no column is
			// added.
			if (string.IsNullOrEmpty(tableTemplet.UpdateFieldName))
				return;

			TempletNode myNode = m_TempletAnalyseInstance.RootNodeTemplet;
			// Only the root table gets the flag, found by its XML node name because renaming has
			// not happened yet.
			DataTable myTable = myDataSet.Tables[myNode.NodeName];
			if (myTable == null)
				return;

			DataColumn myColumn = new DataColumn(tableTemplet.UpdateFieldName);
			// Because the column is added after rows exist, each existing root row gets "0". Add
			// throws if the root table already has a column with this name.
			myColumn.DefaultValue = "0";

			myTable.Columns.Add(myColumn);
		}

		/// <summary>
		/// 删除所有表中可能存在的不需要的字段
		/// </summary>
		/// <param name="myDataSet">DataSet</param>
		private void DeleteSurplusField(DataSet myDataSet)
		{
			// Three removals run per table in order: child-table columns, columns flagged as
			// ignored, then columns with no mapping. Tables missing from TableCollect are left
			// alone.
			foreach (DataTable myTable in myDataSet.Tables)
			{
                //已经不存在该表的相应信息，忽略
                if (!m_TempletAnalyseInstance.TableCollect.ContainsKey(myTable.TableName))
                    continue;

                TempletNode myNode = m_TempletAnalyseInstance.TableCollect[myTable.TableName];

                // 删除多余子表字段
                this.SubDeleteSurplusField(myNode, myTable);

                // 删除被设置忽略导入的字段
                this.SubDeleteIgnoreField(myNode, myTable);

                // 删除不在节点映射中的字段
                this.SubDeleteNoExistField(myNode, myTable);
			}
		}

		/// <summary>
		/// 删除父表对子表关联的字段
		/// </summary>
		/// <param name="myNode">current templet node</param>
		/// <param name="currentTable">current table</param>
		private void SubDeleteSurplusField(TempletNode myNode, DataTable currentTable)
		{
			// In the DataSet read from nested XML, a parent table can hold columns named after its
			// child table nodes. Those columns are removed here.
			List<TempletNode> myList = myNode.GetChildTableNode();
			if (myList == null) return;

			for (int i = 0; i < myList.Count; i++)
			{
				string nodeName = myList[i].NodeName;
				if (currentTable.Columns.Contains(nodeName))
					currentTable.Columns.Remove(nodeName);
			}
		}

		/// <summary>
		/// 删除被设置忽略字段
		/// </summary>
		/// <param name="myNode">current templet node</param>
		/// <param name="currentTable">current table</param>
		private void SubDeleteIgnoreField(TempletNode myNode, DataTable currentTable)
		{
            // Ignored fields are the node's direct Items whose IsImportIgnoreField is set. Their
            // columns are removed if present.
            List<TempletNode> myList = myNode.Items.FindAll(mySub => mySub.IsImportIgnoreField);
            if(myList == null || myList.Count == 0) return;

            for (int i = 0; i < myList.Count; i++)
            {
                string nodeName = myList[i].NodeName;
                if (currentTable.Columns.Contains(nodeName))
                    currentTable.Columns.Remove(nodeName);
            }
		}

		/// <summary>
		/// 删除不在节点映射中的字段
		/// </summary>
		/// <param name="myNode">current templet node</param>
		/// <param name="currentTable">current table</param>
		private void SubDeleteNoExistField(TempletNode myNode, DataTable currentTable)
		{
			// The ignore list keeps relation key columns for this node and each ancestor, which
			// would otherwise count as unmapped.
			List<string> ignoreList = new List<string>();
			GetIgnoreList(myNode, ignoreList);

			// After each removal i is decremented, because the next column shifts into slot i. For
			// example, with columns a, b, c and b removed at i=1, i goes back to 0 and then on to
			// 1, which is now c.
			for (int i = 0; i < currentTable.Columns.Count; i++)
			{
				DataColumn myColumn = currentTable.Columns[i];

                // A column matching a node survives only if that node has a DataProperty. A column
                // matching no node survives only if it is in the ignore list.
                TempletNode subNode = myNode.Items.Find(mySub => mySub.NodeName == myColumn.ColumnName);
                if (subNode != null)
                {
                    if (!string.IsNullOrEmpty(subNode.DataProperty))
                        continue;

                    if (currentTable.Columns.Contains(myColumn.ColumnName))
                        currentTable.Columns.Remove(myColumn.ColumnName);
                    i--;
                }
                else
                {
                    if (ignoreList.Contains(myColumn.ColumnName))
                        continue;

                    if (currentTable.Columns.Contains(myColumn.ColumnName))
                        currentTable.Columns.Remove(myColumn.ColumnName);
                    i--;
                }
			}
		}

		/// <summary>
		/// 获取忽略字段列表（递归获取）
		/// </summary>
		/// <param name="myNode">相应的结构节点</param>
		/// <param name="myList">返回的忽略字段列表</param>
		private void GetIgnoreList(TempletNode myNode, List<string> myList)
		{
			// Recursion climbs Owner until it is null. For example, a Detail node owned by Main
			// yields Detail plus the suffix, then Main plus the suffix.
			myList.Add(myNode.NodeName + RelationValueManage.RelationKeyStringIgnoreSuffix);
			if (myNode.Owner != null)
				GetIgnoreList(myNode.Owner, myList);
		}


		#region 导入XML报表

		/// <summary>
		/// 将指定数据结构的XML文档的内容保存到数据库
		/// </summary>
		/// <param name="tableTemplet">数据结构模板类</param>
		/// <param name="xmlFile">要读入数据库的包含了数据的XML文档全路径</param>
		public void ImportXmlReport(IReportTemplate tableTemplet, string xmlFile)
		{
			// Both overloads accept only a TempleteConfig. Any other IReportTemplate raises
			// InvalidTempletType.
			TempleteConfig defaultTemplete = tableTemplet as TempleteConfig;

            if (defaultTemplete == null)
            {
                string msg = string.Format(Resources.H_002, Resources.T_001);
                throw new ReportEngineException(msg, ExceptionType.InvalidTempletType);
            }															  

            // Both a null path and an empty path are rejected here, before any helper is built.
            if(string.IsNullOrEmpty(xmlFile))
                throw new ReportEngineException(ExceptionType.PathOfXmlFileIsEmpty, Resources.H_034);

			this.SubImportXmlReport(defaultTemplete, xmlFile);
		}


		/// <summary>
		/// 将指定数据结构的XML文档的内容保存到数据库
		/// </summary>
		/// <param name="tableTemplet">数据结构模板类</param>
		/// <param name="xmlContent">XML文件的字节数组</param>
		public void ImportXmlReport(IReportTemplate tableTemplet, byte[] xmlContent)
		{
			TempleteConfig defaultTemplete = tableTemplet as TempleteConfig;

            if (defaultTemplete == null)
            {
                string msg = string.Format(Resources.H_002, Resources.T_001);
                throw new ReportEngineException(msg, ExceptionType.InvalidTempletType);
            }

            // Only null is rejected. An empty, non-null array is passed on to the XML reader.
            if(xmlContent == null)
                throw new ReportEngineException(ExceptionType.BytesOfXmlFileIsEmpty, Resources.H_035);

			this.SubImportXmlReport(defaultTemplete, xmlContent);
		}

		#endregion
	}
}
