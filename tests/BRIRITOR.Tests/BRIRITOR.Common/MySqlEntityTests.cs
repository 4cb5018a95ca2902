/*
 * Runs the shared EntityExecuteTests.RoundTrip against the MySQL server given by
 * BRIRITOR_TEST_MYSQL, recreating T_Stock_Item before and dropping it afterwards.
 */
using System;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.DBUtility.RJEntity;
using Xunit;

namespace BRIRITOR.Tests.P014
{
    public class MySqlEntityTests
    {
        [Fact]
        public void EntityRoundTripOnMariaDb()
        {
            string connectString = Environment.GetEnvironmentVariable("BRIRITOR_TEST_MYSQL");
            // Fails, rather than skips, when the variable is empty or unset.
            Assert.False(string.IsNullOrEmpty(connectString), "BRIRITOR_TEST_MYSQL is not set (see build.sh)");
            EntityExecute helper = DataHelperFactory.GetEntityExecute(DatabaseTypes.MySQL, connectString);
            // Dropping first means a table left by an interrupted run does not break the create.
            helper.DbHelper.ExecuteCommand("drop table if exists T_Stock_Item");
            helper.DbHelper.ExecuteCommand(StockTable.MYSQL);
            try
            {
                EntityExecuteTests.RoundTrip(helper);
            }
            finally
            {
                helper.DbHelper.ExecuteCommand("drop table if exists T_Stock_Item");
            }
        }
    }
}
