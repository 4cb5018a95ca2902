/*
 * Tests the XML report engine against a template describing an order with nested lines. The
 * template is read into a config, a DataSet or a key is written to report bytes with
 * CreateXmlReport, and those bytes are either read back or imported. Each test gets its own
 * temporary directory holding the template file; the constructor creates it and Dispose removes
 * it. Import tests plug delegates into the engine (OnGetRecordCount, OnLoadData, OnUpdateData).
 * Most of them record what the engine passes in, while one runs it against a real SQLite file.
 * Because the template nodes are Orders and Lines but the tables are T_Order and T_Line, the tests
 * can tell which of the two names the engine carries through.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using BRIRITOR.Common;
using BRIRITOR.Common.XmlEngine;
using BRIRITOR.Common.XmlEngine.Model;
using Mono.Data.Sqlite;
using Xunit;

namespace BRIRITOR.Tests.P009
{
    /// <summary>
    /// xUnit builds a new instance for every test and calls Dispose after it, so no test sees
    /// another's files.
    /// </summary>
    public class XmlEngineTests : IDisposable
    {
        // An order with its lines; the table nodes are named otherwise than their tables.
        const string TEMPLATE = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Report>
  <Orders Sign=""Table"" TableName=""T_Order"">
    <Order_No IsPrimary=""true"">Order_No</Order_No>
    <Customer_Name>Customer_Name</Customer_Name>
    <Lines Sign=""Table"" TableName=""T_Line"">
      <Line_Id IsPrimary=""true"">Line_Id</Line_Id>
      <Order_No RelationField=""Order_No"">Order_No</Order_No>
      <Goods_Name>Goods_Name</Goods_Name>
    </Lines>
  </Orders>
</Report>";

        /// <summary>
        /// A per-test directory made unique by a GUID in "N" format (32 hex digits, no hyphens);
        /// every file a test writes goes here so one recursive delete cleans up.
        /// </summary>
        readonly string m_Dir;
        /// <summary>
        /// The name ends in .xml; TemplateNotNamedXmlIsRefused uses a .txt path beside it.
        /// </summary>
        readonly string m_TemplateFile;

        public XmlEngineTests()
        {
            m_Dir = Path.Combine(Path.GetTempPath(), "p009_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_Dir);
            m_TemplateFile = Path.Combine(m_Dir, "order.xml");
            // The file keeps the XML declaration; TemplateWithoutDeclarationIsRead writes a copy
            // without it.
            File.WriteAllText(m_TemplateFile, TEMPLATE);
        }

        public void Dispose()
        {
            // Recursive, because the directory holds template copies and, in one test, the SQLite
            // file biz.db; a non-recursive delete throws on a non-empty directory.
            Directory.Delete(m_Dir, true);
        }

        /// <summary>
        /// Builds the DataSet shape the template maps: one T_Order row and one T_Line row per goods
        /// name, with column names equal to the template's field texts. CreateOrder("A1", "Tom",
        /// "Pen", "Ink") gives lines A1-0 Pen and A1-1 Ink; with no goods, T_Line exists but is
        /// empty.
        /// </summary>
        static DataSet CreateOrder(string orderNo, string customer, params string[] goods)
        {
            DataSet myData = new DataSet();
            DataTable myOrder = myData.Tables.Add("T_Order");
            myOrder.Columns.Add("Order_No");
            myOrder.Columns.Add("Customer_Name");
            myOrder.Rows.Add(orderNo, customer);
            DataTable myLine = myData.Tables.Add("T_Line");
            myLine.Columns.Add("Line_Id");
            myLine.Columns.Add("Order_No");
            myLine.Columns.Add("Goods_Name");
            for (int i = 0; i < goods.Length; i++)
                myLine.Rows.Add(orderNo + "-" + i, orderNo, goods[i]);
            return myData;
        }

        [Fact]
        public void TemplateIsReadIntoTablesAndFields()
        {
            TempleteConfig myTemplate = TemplateManage.ReadXmlTempletFile(m_TemplateFile);

            Assert.Equal("Report", myTemplate.NodeName);
            Assert.Equal("T_Order", myTemplate.MainTableName);
            Assert.Equal("Order_No", myTemplate.GetMainTablePrimaryField());
            // Items[0] is the Orders node and Items[2] its third child, Lines, after Order_No and
            // Customer_Name; reordering the template's children breaks this index.
            TempletNode myLines = myTemplate.Items[0].Items[2];
            Assert.Equal("T_Line", myLines.DataTableName);
            // The relation comes from the RelationField attribute on the Lines node's Order_No
            // child.
            Assert.Equal("Order_No", myLines.RelationItems[0].RelationFieldName);
        }

        [Fact]
        public void TemplateWithoutDeclarationIsRead()
        {
            string myFile = Path.Combine(m_Dir, "order_nodecl.xml");
            // Cutting from "<Report>" drops the declaration and the line break after it.
            File.WriteAllText(myFile, TEMPLATE.Substring(TEMPLATE.IndexOf("<Report>")));

            TempleteConfig myTemplate = TemplateManage.ReadXmlTempletFile(myFile);

            Assert.Equal("Report", myTemplate.NodeName);
            Assert.Equal("T_Order", myTemplate.MainTableName);
        }

        [Fact]
        public void TemplateNotNamedXmlIsRefused()
        {
            // order.txt is never written; the test expects a ReportEngineException of type Logic
            // for this path.
            ReportEngineException myError = Assert.Throws<ReportEngineException>(
                () => TemplateManage.ReadXmlTempletFile(Path.Combine(m_Dir, "order.txt")));
            Assert.Equal(ExceptionType.Logic, myError.ExceptionType);
        }

        [Fact]
        public void DataSetWrittenToReportIsImportedIntoSqlite()
        {
            string myDb = Path.Combine(m_Dir, "biz.db");
            // The database file sits in m_Dir, so Dispose removes it with the rest.
            using (SqliteConnection myConnection = new SqliteConnection("Data Source=" + myDb + ";Version=3;"))
            {
                myConnection.Open();
                Execute(myConnection, "CREATE TABLE T_Order (Order_No TEXT PRIMARY KEY, Customer_Name TEXT)");
                Execute(myConnection, "CREATE TABLE T_Line (Line_Id TEXT PRIMARY KEY, Order_No TEXT, Goods_Name TEXT)");
                // A stored order A1 and a stored line 'old' make the import meet existing data
                // rather than an empty database.
                Execute(myConnection, "INSERT INTO T_Order VALUES ('A1', 'Old customer')");
                Execute(myConnection, "INSERT INTO T_Line VALUES ('old', 'A1', 'Old goods')");

                IReportTemplate myTemplate = TemplateManage.ReadReportTemplet(m_TemplateFile);
                ReportManage myEngine = CreateEngine(myConnection);
                byte[] myReport = myEngine.CreateXmlReport(myTemplate, CreateOrder("A1", "New customer", "Pen", "Ink"), null);

                // The mode is set after the report is built and before the import, which is where
                // it is read in every import test.
                myEngine.DataUpdateMode = ReportUpdateType.IU;
                myEngine.ImportXmlReport(myTemplate, myReport, null);

                Assert.Equal("A1", myEngine.ReportSource.BusinessId);
                Assert.Equal("New customer", Scalar(myConnection, "SELECT Customer_Name FROM T_Order WHERE Order_No = 'A1'"));
                Assert.Equal("1", Scalar(myConnection, "SELECT COUNT(1) FROM T_Order"));
                // The subquery sorts the names so the expected text is fixed. The stored line
                // 'old' also has Order_No A1, so getting only "Ink,Pen" shows IU removed it. The
                // row count of 1 shows the order was updated, not added twice.
                Assert.Equal("Ink,Pen", Scalar(myConnection, "SELECT group_concat(Goods_Name) FROM (SELECT Goods_Name FROM T_Line WHERE Order_No = 'A1' ORDER BY Goods_Name)"));
            }
        }

        [Fact]
        public void ReportIsReadBackIntoDataSetUnderTableAndFieldNames()
        {
            IReportTemplate myTemplate = TemplateManage.ReadReportTemplet(m_TemplateFile);
            // No delegates are set: writing from a DataSet and reading back need none of them
            // here.
            ReportManage myEngine = new ReportManage();
            byte[] myReport = myEngine.CreateXmlReport(myTemplate, CreateOrder("A1", "Tom", "Pen"), null);

            // Tables come back under T_Order and T_Line, the template's TableName values, not the
            // node names.
            DataSet myData = myEngine.ReadFromXmlReport(myTemplate, myReport);

            Assert.Equal("Tom", myData.Tables["T_Order"].Rows[0]["Customer_Name"]);
            Assert.Equal("Pen", myData.Tables["T_Line"].Rows[0]["Goods_Name"]);
        }

        [Fact]
        public void ReportByKeyLoadsTheOrderByItsPrimaryField()
        {
            IReportTemplate myTemplate = TemplateManage.ReadReportTemplet(m_TemplateFile);
            ReportManage myEngine = new ReportManage();
            DataSet myData = CreateOrder("A1", "Tom", "Pen");
            List<string> myQueries = new List<string>();
            myEngine.OnLoadData = (sqlText, tableName) =>
            {
                myQueries.Add(sqlText);
                // A copy is returned because a DataTable may belong to only one DataSet, and
                // myData already owns these tables.
                return myData.Tables[tableName].Copy();
            };

            // Given a key instead of a DataSet, the engine loads the data itself through
            // OnLoadData, once per table.
            byte[] myReport = myEngine.CreateXmlReport(myTemplate, "A1", null);

            // The SQL is compared character for character: spaces around "=" here, none and a
            // trailing space in the line query.
            Assert.Equal("select * from T_Order where Order_No = 'A1'", myQueries[0]);
            Assert.Equal("select * from T_Line where Order_No='A1' ", myQueries[1]);
            Assert.Equal("Pen", myEngine.ReadFromXmlReport(myTemplate, myReport).Tables["T_Line"].Rows[0]["Goods_Name"]);
        }

        // The row states each update mode leaves for the host to save, for an order that exists already.
        [Theory]
        [InlineData(ReportUpdateType.I, DataRowState.Added, 0)]
        [InlineData(ReportUpdateType.IU, DataRowState.Modified, 1)]
        [InlineData(ReportUpdateType.S, DataRowState.Unchanged, 1)]
        [InlineData(ReportUpdateType.IUI, DataRowState.Modified, 0)]
        [InlineData(ReportUpdateType.SI, DataRowState.Unchanged, 0)]
        public void UpdateModeSetsRootRowStateAndChildDeletes(ReportUpdateType mode, DataRowState rootState, int deleteCount)
        {
            IReportTemplate myTemplate = TemplateManage.ReadReportTemplet(m_TemplateFile);
            ReportManage myEngine = new ReportManage();
            byte[] myReport = myEngine.CreateXmlReport(myTemplate, CreateOrder("A1", "Tom", "Pen"), null);

            List<DataTable> mySaved = null;
            List<string> mySql = null;
            // Counts report 1 for any query naming T_Order and 0 otherwise, so the order is found
            // as existing.
            myEngine.OnGetRecordCount = sqlText => sqlText.Contains("T_Order") ? 1 : 0;
            myEngine.OnLoadData = (sqlText, tableName) =>
            {
                // Every load, whatever table is asked, returns one stored line 'old' of order A1,
                // which the report does not contain.
                DataTable myTable = new DataTable(tableName);
                myTable.Columns.Add("Line_Id");
                myTable.Columns.Add("Order_No");
                myTable.Rows.Add("old", "A1");
                return myTable;
            };
            // If OnUpdateData runs more than once, only the last call's lists are kept for the
            // asserts.
            myEngine.OnUpdateData = (updateSql, tables, condition) => { mySql = updateSql; mySaved = tables; };
            myEngine.DataUpdateMode = mode;
            myEngine.ImportXmlReport(myTemplate, myReport, null);

            DataTable myOrder = mySaved.Find(myTable => myTable.TableName == "T_Order");
            Assert.Equal(rootState, myOrder.Rows[0].RowState);
            // The statement count is the number of deletes expected: 1 under IU and S, 0 under I,
            // IUI and SI.
            Assert.Equal(deleteCount, mySql.Count);
        }

        // An order without lines has no line table in its report; the notes after it are still found existing.
        [Fact]
        public void InsertUpdateImportOfAnOrderWithoutLinesUpdatesItsNotes()
        {
            string myFile = Path.Combine(m_Dir, "order_notes.xml");
            // The replace matches the closing tag with its two-space indent, so Notes becomes the
            // last child of Orders, after Lines.
            File.WriteAllText(myFile, TEMPLATE.Replace("  </Orders>", @"    <Notes Sign=""Table"" TableName=""T_Note"">
      <Note_Id IsPrimary=""true"">Note_Id</Note_Id>
      <Order_No RelationField=""Order_No"">Order_No</Order_No>
    </Notes>
  </Orders>"));
            IReportTemplate myTemplate = TemplateManage.ReadReportTemplet(myFile);
            ReportManage myEngine = new ReportManage();
            // No goods are passed, so T_Line has no rows.
            DataSet myData = CreateOrder("A1", "Tom");
            DataTable myNote = myData.Tables.Add("T_Note");
            myNote.Columns.Add("Note_Id");
            myNote.Columns.Add("Order_No");
            myNote.Rows.Add("N1", "A1");
            byte[] myReport = myEngine.CreateXmlReport(myTemplate, myData, null);

            List<DataTable> mySaved = null;
            // Every record counts as existing and every load returns an empty table.
            myEngine.OnGetRecordCount = sqlText => 1;
            myEngine.OnLoadData = (sqlText, tableName) => new DataTable(tableName);
            myEngine.OnUpdateData = (updateSql, tables, condition) => mySaved = tables;
            myEngine.DataUpdateMode = ReportUpdateType.IUI;
            myEngine.ImportXmlReport(myTemplate, myReport, null);

            // Under IUI the note row, which follows the missing line table, comes out Modified.
            Assert.Equal(DataRowState.Modified, mySaved.Find(myTable => myTable.TableName == "T_Note").Rows[0].RowState);
        }

        // The update flag field of the template names no node; the order is saved with it set to "0".
        [Fact]
        public void UpdateFlagFieldIsSavedWithTheOrderAsZero()
        {
            string myFile = Path.Combine(m_Dir, "order_flag.xml");
            // The update flag is set as an attribute of the root node only.
            File.WriteAllText(myFile, TEMPLATE.Replace("<Report>", @"<Report UpdateFieldName=""Is_Imported"">"));
            IReportTemplate myTemplate = TemplateManage.ReadReportTemplet(myFile);
            ReportManage myEngine = new ReportManage();
            byte[] myReport = myEngine.CreateXmlReport(myTemplate, CreateOrder("A1", "Tom", "Pen"), null);

            List<DataTable> mySaved = null;
            myEngine.OnGetRecordCount = sqlText => 0;
            myEngine.OnLoadData = (sqlText, tableName) => new DataTable(tableName);
            myEngine.OnUpdateData = (updateSql, tables, condition) => mySaved = tables;
            myEngine.DataUpdateMode = ReportUpdateType.I;
            myEngine.ImportXmlReport(myTemplate, myReport, null);

            DataTable myOrder = mySaved.Find(myTable => myTable.TableName == "T_Order");
            Assert.True(myOrder.Columns.Contains("Is_Imported"));
            // The engine adds the column and fills it with the string "0", not a number.
            Assert.Equal("0", myOrder.Rows[0]["Is_Imported"]);
        }

        [Fact]
        public void DeleteModeDeletesTheOrderAndItsLinesAndSavesNoTable()
        {
            IReportTemplate myTemplate = TemplateManage.ReadReportTemplet(m_TemplateFile);
            ReportManage myEngine = new ReportManage();
            byte[] myReport = myEngine.CreateXmlReport(myTemplate, CreateOrder("A1", "Tom", "Pen"), null);

            List<DataTable> mySaved = null;
            List<string> mySql = null;
            myEngine.OnGetRecordCount = sqlText => 1;
            // The loaded table has only a Line_Id column, holding the stored key 'old'.
            myEngine.OnLoadData = (sqlText, tableName) =>
            {
                DataTable myTable = new DataTable(tableName);
                myTable.Columns.Add("Line_Id");
                myTable.Rows.Add("old");
                return myTable;
            };
            myEngine.OnUpdateData = (updateSql, tables, condition) => { mySql = updateSql; mySaved = tables; };
            myEngine.DataUpdateMode = ReportUpdateType.D;
            myEngine.ImportXmlReport(myTemplate, myReport, null);

            // Under D no table is saved; the work is done by the two statements, the order first
            // and then the loaded line by its key.
            Assert.Empty(mySaved);
            Assert.Equal(2, mySql.Count);
            Assert.Contains("DELETE FROM T_Order WHERE Order_No = 'A1'", mySql[0]);
            Assert.Contains("DELETE FROM T_Line WHERE Line_Id = 'old'", mySql[1]);
        }

        /// <summary>
        /// Wires the engine to a real SQLite connection: counts run as scalars, loads fill a
        /// DataTable named by the engine, and updates run the engine's statements before saving the
        /// rows of each table.
        /// </summary>
        static ReportManage CreateEngine(SqliteConnection myConnection)
        {
            ReportManage myEngine = new ReportManage();
            // The count SQL's scalar result goes through its text form to an int.
            myEngine.OnGetRecordCount = sqlText => Convert.ToInt32(Scalar(myConnection, sqlText));
            myEngine.OnLoadData = (sqlText, tableName) =>
            {
                DataTable myTable = new DataTable(tableName);
                using (SqliteDataAdapter myAdapter = new SqliteDataAdapter(sqlText, myConnection))
                    myAdapter.Fill(myTable);
                return myTable;
            };
            myEngine.OnUpdateData = (updateSql, tables, condition) =>
            {
                foreach (string mySql in updateSql)
                    Execute(myConnection, mySql);
                foreach (DataTable myTable in tables)
                    foreach (DataRow myRow in myTable.Rows)
                        SaveRow(myConnection, myRow);
            };
            return myEngine;
        }

        // Saves an added or modified row of the test tables, whose first column is the key.
        static void SaveRow(SqliteConnection myConnection, DataRow myRow)
        {
            // Only Added and Modified rows are written here; deletes reach the database through
            // the update statements.
            if (myRow.RowState != DataRowState.Added && myRow.RowState != DataRowState.Modified)
                return;
            // The column lists are fixed for the two tables; any table not named T_Order is given
            // T_Line's columns.
            string[] myColumns = myRow.Table.TableName == "T_Order"
                ? new[] { "Order_No", "Customer_Name" } : new[] { "Line_Id", "Order_No", "Goods_Name" };
            // For an added order this is "INSERT INTO T_Order (Order_No,Customer_Name) VALUES
            // (@Order_No,@Customer_Name)". For a modified one it is "UPDATE T_Order SET
            // Order_No=@Order_No,Customer_Name=@Customer_Name WHERE Order_No = @Order_No", keyed
            // on the first column.
            string mySql = myRow.RowState == DataRowState.Added
                ? string.Format("INSERT INTO {0} ({1}) VALUES (@{2})", myRow.Table.TableName, string.Join(",", myColumns), string.Join(",@", myColumns))
                : string.Format("UPDATE {0} SET {1} WHERE {2} = @{2}", myRow.Table.TableName,
                    string.Join(",", Array.ConvertAll(myColumns, myColumn => myColumn + "=@" + myColumn)), myColumns[0]);
            using (SqliteCommand myCommand = new SqliteCommand(mySql, myConnection))
            {
                foreach (string myColumn in myColumns)
                    myCommand.Parameters.AddWithValue("@" + myColumn, myRow[myColumn]);
                myCommand.ExecuteNonQuery();
            }
        }

        static void Execute(SqliteConnection myConnection, string sqlText)
        {
            using (SqliteCommand myCommand = new SqliteCommand(sqlText, myConnection))
                myCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Convert.ToString turns a null or DBNull result into an empty string.
        /// </summary>
        static string Scalar(SqliteConnection myConnection, string sqlText)
        {
            using (SqliteCommand myCommand = new SqliteCommand(sqlText, myConnection))
                return Convert.ToString(myCommand.ExecuteScalar());
        }
    }
}
