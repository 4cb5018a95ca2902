/*
 * Runs the entity layer against a fresh SQLite file per test. The constructor creates the stock
 * table and Dispose closes the connection and deletes the file. Entities are written with
 * UpdateModel, read with GetModel, GetList and GetModelByCondition, then counted and deleted.
 * Change tracking is checked through ModelInstance.State. Other tests cover conditions written in
 * several forms, failing transactions and batches, and bills with detail lines that are saved,
 * read, updated under a customer and copied from a DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.DBUtility.RJEntity;
using Xunit;

namespace BRIRITOR.Tests.P014
{
    public class EntityExecuteTests : IDisposable
    {
        private readonly string m_DbFile;
        private readonly EntityExecute m_Helper;

        public EntityExecuteTests()
        {
            // A GUID makes the .db3 file name unique per test.
            m_DbFile = Path.Combine(Path.GetTempPath(), "p014_" + Guid.NewGuid().ToString("N") + ".db3");
            m_Helper = DataHelperFactory.GetEntityExecute(DatabaseTypes.SQLite, "Data Source=" + m_DbFile);
            // The stock table exists before any test runs; the other tables are created by the
            // tests that use them.
            m_Helper.DbHelper.ExecuteCommand(StockTable.SQLITE);
        }

        public void Dispose()
        {
            // The connection is closed first so the file is not held open when it is deleted.
            m_Helper.DbHelper.CloseConnect();
            File.Delete(m_DbFile);
        }

        /// <summary>
        /// Insert, read back, update, count and delete one entity through the mapping and SQL builders.
        /// </summary>
        internal static void RoundTrip(EntityExecute helper)
        {
            // RoundTrip takes its helper as an argument instead of using the fixture's.
            MStockItem item = new MStockItem(true);
            item.ItemId = Guid.NewGuid().ToString("N");
            item.ItemName = "Bolt";
            item.Qty = 7;
            item.Price = 1.25m;
            item.CreateTime = new DateTime(2026, 12, 13, 8, 30, 0);
            item.IsActive = true;
            // The item is new, so UpdateModel inserts it.
            helper.UpdateModel(item);

            MStockItem read = helper.GetModel<MStockItem>(item.ItemId);
            Assert.NotNull(read);
            Assert.Equal("Bolt", read.ItemName);
            Assert.Equal(7, read.Qty);
            Assert.Equal(1.25m, read.Price);
            Assert.Equal(item.CreateTime, read.CreateTime);
            Assert.True(read.IsActive);
            // A freshly read model starts with state None.
            Assert.Equal(RecordStates.None, read.ModelInstance.State);

            read.Qty = 9;
            // Setting a property moves the state to Modify, which is what makes the next
            // UpdateModel write it.
            Assert.Equal(RecordStates.Modify, read.ModelInstance.State);
            helper.UpdateModel(read);
            Assert.Equal(9, helper.GetModel<MStockItem>(item.ItemId).Qty);
            Assert.Equal(1, helper.GetCount<MStockItem>("Qty = 9"));

            helper.DeleteModel(read);
            Assert.Null(helper.GetModel<MStockItem>(item.ItemId));
            // An empty condition counts every row.
            Assert.Equal(0, helper.GetCount<MStockItem>(""));
        }

        [Fact]
        public void EntityRoundTripOnSqlite()
        {
            RoundTrip(m_Helper);
        }

        /// <summary>
        /// Inserts an item with a name, quantity and today's date; Price and IsActive keep their
        /// defaults.
        /// </summary>
        private MStockItem Add(string name, int qty)
        {
            MStockItem item = new MStockItem(true);
            item.ItemId = Guid.NewGuid().ToString("N");
            item.ItemName = name;
            item.Qty = qty;
            item.CreateTime = DateTime.Today;
            m_Helper.UpdateModel(item);
            return item;
        }

        [Fact]
        public void ConditionMayBeWhereBodyOrderByWholeSelectOrEmpty()
        {
            Add("A", 3);
            Add("B", 1);
            Add("C", 2);

            // A where body may carry its own order by.
            Assert.Equal(new[] { "B", "C" }, m_Helper.GetList<MStockItem>("Qty < 3 order by Qty", false, false).ConvertAll(m => m.ItemName));
            // A bare ORDER BY sorts every row: 3, 2, 1 gives A, C, B.
            Assert.Equal(new[] { "A", "C", "B" }, m_Helper.GetList<MStockItem>("ORDER BY Qty DESC", false, false).ConvertAll(m => m.ItemName));
            // A whole select is taken as given; the last argument true gives a tracked model, as
            // the tracking test shows.
            Assert.Equal("A", m_Helper.GetModelByCondition<MStockItem>("select * from T_Stock_Item where Qty = 3", false, true).ItemName);
            Assert.Equal(3, m_Helper.GetBindingList<MStockItem>("", false, false).Count);
            // A condition with a leading " where" is also accepted: quantities 3 and 2 give 2.
            Assert.Equal(2, m_Helper.GetCount<MStockItem>(" where Qty > 1"));
            // No match gives null, not an empty list.
            Assert.Null(m_Helper.GetList<MStockItem>("Qty > 10", false, false));

            m_Helper.Delete<MStockItem>("Item_Name = 'A'");
            // Delete takes either a where body or a whole delete statement; only C is left.
            m_Helper.Delete<MStockItem>("delete from T_Stock_Item where Item_Name = 'B'");
            Assert.Equal(1, m_Helper.GetCount<MStockItem>(""));
        }

        [Fact]
        public void FailedTransactionLeavesNothingBehind()
        {
            // The insert and then the failing statement on the missing table T_Missing roll back
            // together, so the count stays 0.
            Assert.ThrowsAny<Exception>(() => m_Helper.ExecuteInTransaction(delegate(EntityExecute sender)
            {
                MStockItem item = new MStockItem(true);
                item.ItemId = "X1";
                item.CreateTime = DateTime.Today;
                sender.UpdateModel(item);
                sender.DbHelper.ExecuteCommand("insert into T_Missing values (1)");
            }));
            Assert.Equal(0, m_Helper.GetCount<MStockItem>(""));

            m_Helper.ExecuteInTransaction(delegate(EntityExecute sender)
            {
                // Add writes through m_Helper rather than sender; both rows are there after the
                // delegate returns.
                Add("D", 1);
                Add("E", 2);
            });
            Assert.Equal(2, m_Helper.GetCount<MStockItem>(""));
        }

        [Fact]
        public void FailedCommandInBatchEndsTheBatch()
        {
            m_Helper.BeginUpdate();
            Add("D", 1);
            Assert.ThrowsAny<Exception>(() => m_Helper.DbHelper.ExecuteCommand("insert into T_Missing values (1)"));
            // The failure closes the connection and ends the batch, and D is lost with it, as the
            // final list shows.
            Assert.Equal(ConnectionState.Closed, m_Helper.DbHelper.Connection.State);
            // The batch is over: a later command commits on its own and EndUpdate has nothing left.
            Add("E", 2);
            m_Helper.EndUpdate();
            Assert.Equal(new[] { "E" }, m_Helper.GetList<MStockItem>("", false, false).ConvertAll(m => m.ItemName));
        }

        [Fact]
        public void OnlyChangedOrNewModelsAreWritten()
        {
            MStockItem item = Add("F", 5);
            Assert.Equal(RecordStates.None, item.ModelInstance.State);
            // The value loaded at insert is kept as the original for Qty.
            Assert.Equal(5, item.ModelInstance.GetOriginalAttributeValue("Qty"));

            // Unchanged: nothing is executed, so a missing row is not noticed either.
            m_Helper.DbHelper.ExecuteCommand("delete from T_Stock_Item");
            m_Helper.UpdateModel(item);
            // The count of 0 shows UpdateModel neither updated nor re-inserted the unchanged item.
            Assert.Equal(0, m_Helper.GetCount<MStockItem>(""));

            // Read without ending initialization: changes are not tracked.
            Add("G", 1);
            // The last argument false leaves the model untracked.
            MStockItem untracked = m_Helper.GetModelByCondition<MStockItem>("Item_Name = 'G'", false, false);
            untracked.Qty = 4;
            Assert.Equal(RecordStates.None, untracked.ModelInstance.State);

            // Only the named field is written by ModifyModel.
            MStockItem tracked = m_Helper.GetModelByCondition<MStockItem>("Item_Name = 'G'", false, true);
            tracked.Qty = 6;
            tracked.ItemName = "H";
            // ItemName is changed in memory but not listed, so the stored name stays G.
            m_Helper.ModifyModel(tracked, "Qty");
            MStockItem read = m_Helper.GetModel<MStockItem>(tracked.ItemId);
            Assert.Equal(6, read.Qty);
            Assert.Equal("G", read.ItemName);
        }

        [Fact]
        public void DetailLinesAreSavedReadAndRemovedWithTheirBill()
        {
            m_Helper.DbHelper.ExecuteCommand(MOrder.SQLITE);
            MOrder order = new MOrder(true);
            order.OrderId = "O1";
            order.Title = "First";
            order.Lines = new List<MOrderLine>();
            foreach (int qty in new[] { 1, 2, 3 })
            {
                MOrderLine line = new MOrderLine(true);
                line.LineId = "L" + qty;
                line.OrderId = order.OrderId;
                line.Qty = qty;
                order.Lines.Add(line);
            }
            // Saving the bill also inserts its three lines.
            m_Helper.UpdateModel(order);

            MOrder read = m_Helper.GetModel<MOrder>("O1");
            Assert.Equal(new[] { 1, 2, 3 }, read.Lines.ConvertAll(l => l.Qty).ToArray());

            read.Lines.RemoveAt(1);
            read.Lines[0].Qty = 5;
            m_Helper.UpdateModel(read);
            Assert.Equal(new[] { 3, 5 }, m_Helper.GetModel<MOrder>("O1").Lines.ConvertAll(l => l.Qty).ToArray().OrderBy(q => q).ToArray());
        }

        [Fact]
        public void LinesChangedUnderAnUnchangedBillAreSavedWithTheirCustomer()
        {
            m_Helper.DbHelper.ExecuteCommand(MOrder.SQLITE);
            m_Helper.DbHelper.ExecuteCommand(MCustomer.SQLITE);
            MCustomer customer = new MCustomer(true);
            customer.CustomerId = "C1";
            MOrder order = new MOrder(true);
            order.OrderId = "O1";
            order.Lines = new List<MOrderLine>();
            foreach (int qty in new[] { 1, 2 })
            {
                MOrderLine line = new MOrderLine(true);
                line.LineId = "L" + qty;
                line.OrderId = order.OrderId;
                line.Qty = qty;
                order.Lines.Add(line);
            }
            customer.Orders = new List<MOrder> { order };
            m_Helper.UpdateModel(customer);

            // The bill itself is unchanged; only its lines are changed, removed and added.
            order.Lines[0].Qty = 5;
            order.Lines.RemoveAt(1);
            MOrderLine added = new MOrderLine(true);
            added.LineId = "L3";
            added.OrderId = order.OrderId;
            added.Qty = 3;
            order.Lines.Add(added);
            // The bill reports no change, so the save must still reach its lines through the
            // customer.
            Assert.Equal(RecordStates.None, order.ModelInstance.State);
            m_Helper.UpdateModel(customer);
            Assert.Equal(new[] { 3, 5 }, m_Helper.GetModel<MOrder>("O1").Lines.ConvertAll(l => l.Qty).OrderBy(q => q).ToArray());
        }

        [Fact]
        public void BillCopiedFromDataSetGetsNewKeysLinkedToItsLines()
        {
            DataSet source = new DataSet();
            // The table names match the class names MOrder and MOrderLine.
            DataTable orders = source.Tables.Add("MOrder");
            orders.Columns.Add("OrderId");
            orders.Columns.Add("Title");
            orders.Rows.Add("O9", "Copied");
            DataTable lines = source.Tables.Add("MOrderLine");
            lines.Columns.Add("LineId");
            lines.Columns.Add("OrderId");
            lines.Columns.Add("Qty");
            lines.Rows.Add("L1", "O9", "4");
            lines.Rows.Add("L2", "O9", "6");
            // L3 belongs to O8, not to the copied bill.
            lines.Rows.Add("L3", "O8", "5");

            // With the second argument true, the copy gets a new key and its lines are relinked to
            // it; L3 is left out.
            MOrder copy = m_Helper.GetModel<MOrder>(source, true);
            Assert.Equal("Copied", copy.Title);
            Assert.NotEqual("O9", copy.OrderId);
            // Qty is stored as text in the DataSet and read back as int.
            Assert.Equal(new[] { 4, 6 }, copy.Lines.ConvertAll(l => l.Qty).ToArray());
            Assert.All(copy.Lines, l => Assert.Equal(copy.OrderId, l.OrderId));
        }

        [Fact]
        public void ReadErrorsAreReported()
        {
            // An empty key throws DbHelperException or a subclass; Oracle throws exactly
            // DbHelperException.
            Assert.ThrowsAny<DbHelperException>(() => m_Helper.GetModel<MStockItem>(""));
            Assert.Throws<DbHelperException>(() => DataHelperFactory.GetDataHelper(DatabaseTypes.Oracle, "x"));
            // Empty, null and blank parts are skipped; the rest are joined with " and " after a
            // leading " where", and nothing left gives an empty string.
            Assert.Equal(" where a=1 and b=2", DataHelperFactory.JoinWhereString(new[] { "a=1", "", null, "b=2" }));
            Assert.Equal(string.Empty, DataHelperFactory.JoinWhereString(new[] { "", " " }));
        }
    }
}
