/*
 * Checks importing offline code packages through the driver against one UpgradeFixture that all
 * these tests share, so tables, the stored code version and the lock row carry over from test to
 * test. Each test builds its package with CodePackage, sets the package's version relative to the
 * driver's current code version, imports it, and then checks the result, the tables created and
 * the stored version. The lock test runs the import on the driver's worker thread so that it can
 * watch the import wait.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Common.DBUtility;
using Xunit;

namespace BRIRITOR.Tests.P008
{
    /// <summary>
    /// Offline code packages imported into the SQLite business database through
    /// BUpgradeManage.BeginImprotPackage. Each test imports the next code version.
    /// </summary>
    public class ImportPackageTests : IClassFixture<UpgradeFixture>
    {
        readonly UpgradeFixture m_Fixture;

        public ImportPackageTests(UpgradeFixture fixture)
        {
            m_Fixture = fixture;
        }

        string StoredCodeVersion()
        {
            // Takes the first value the query returns, so the CodeVersion parameter row has to
            // exist.
            return m_Fixture.Column("SELECT PARAMS_VALUE FROM CMPT_UPGRADE_PARAMS WHERE PARAMS_ID = 'CodeVersion'")[0];
        }

        [Fact]
        public void ImportAppliesScriptPackageAndCodeTableAndRecordsVersion()
        {
            // One above whatever earlier tests left in the shared database, so the package is
            // newer.
            int version = m_Fixture.Driver.CodeVersion() + 1;
            // The script that creates T_AREA_A is added first and gets SeqId 1; the code table
            // that fills it gets SeqId 2.
            string path = new CodePackage()
                .Script("SCRIPT_A", "StandardScript", "script_a.sql",
                    "CREATE TABLE T_AREA_A (AREA_CODE VARCHAR(10), AREA_NAME VARCHAR(50));")
                .CodeTable("T_AREA_A", "AREA_CODE:Code:String,AREA_NAME:Name:String", "area_a.xml",
                    "<Update><Record IsForceUpdate=\"0\" IsNew=\"1\"><Code>01</Code><Name>North</Name></Record>" +
                    "<Record IsForceUpdate=\"0\" IsNew=\"1\"><Code>02</Code><Name>South</Name></Record></Update>")
                .Save(m_Fixture.TempRoot, "CodeA", version);

            ExecResultTypes result = m_Fixture.Driver.Import(path);

            Assert.Equal(ExecResultTypes.Success, result);
            // Each row is code and name joined by a space; ORDER BY fixes the order the assertion
            // compares.
            Assert.Equal(new[] { "01 North", "02 South" },
                m_Fixture.Column("SELECT AREA_CODE || ' ' || AREA_NAME FROM T_AREA_A ORDER BY AREA_CODE"));
            Assert.Equal(version.ToString(), StoredCodeVersion());
            // The stored parameter and the driver's reading of the version both have to move to
            // the new version.
            Assert.Equal(version, m_Fixture.Driver.CodeVersion());
        }

        [Fact]
        public void ScriptWithOrmBlocksRunsOnlyTheSqliteBlock()
        {
            int version = m_Fixture.Driver.CodeVersion() + 1;
            // Each ORM block opens with the integer value of a DatabaseTypes member and closes
            // with Junction. The assertion expects the unmarked row and the SQLite block's row but
            // not the SQL Server block's row; ORDER BY DB puts "body" before "sqlite".
            string script =
                "INSERT INTO T_ORM_B VALUES ('body');\n" +
                "---next\n" +
                "CREATE TABLE T_ORM_B (DB VARCHAR(20));\n" +
                "-- #ORM# " + (int)DatabaseTypes.SQLite + "\n" +
                "INSERT INTO T_ORM_B VALUES ('sqlite');\n" +
                "-- #Junction#\n" +
                "-- #ORM# " + (int)DatabaseTypes.SqlServer + "\n" +
                "INSERT INTO T_ORM_B VALUES ('sqlserver');\n" +
                "-- #Junction#\n" +
                "---next\n";
            string path = new CodePackage()
                .Script("SCRIPT_B", "ExtendScript", "script_b.sql", script)
                .Save(m_Fixture.TempRoot, "CodeB", version);

            ExecResultTypes result = m_Fixture.Driver.Import(path);

            Assert.Equal(ExecResultTypes.Success, result);
            Assert.Equal(new[] { "body", "sqlite" }, m_Fixture.Column("SELECT DB FROM T_ORM_B ORDER BY DB"));
        }

        [Fact]
        public void PackageNotNewerThanTheDatabaseIsNotImported()
        {
            // The same version as the one stored, so the package is not newer.
            int version = m_Fixture.Driver.CodeVersion();
            string path = new CodePackage()
                .Script("SCRIPT_D", "StandardScript", "script_d.sql", "CREATE TABLE T_OLD_D (X VARCHAR(10));")
                .Save(m_Fixture.TempRoot, "CodeD", version);

            ExecResultTypes result = m_Fixture.Driver.Import(path);

            // None rather than Failure: the package is skipped, so its table is never created and
            // the stored version stays.
            Assert.Equal(ExecResultTypes.None, result);
            Assert.False(m_Fixture.TableExists("T_OLD_D"));
            Assert.Equal(version.ToString(), StoredCodeVersion());
        }

        [Fact]
        public void LockHeldByAnotherUpgradeRefusesTheImport()
        {
            UpgradeDriver driver = m_Fixture.Driver;
            int version = driver.CodeVersion();
            string path = new CodePackage()
                .Script("SCRIPT_C", "StandardScript", "script_c.sql", "CREATE TABLE T_LOCK_C (X VARCHAR(10));")
                .Save(m_Fixture.TempRoot, "CodeC", version + 1);

            // Another workstation took the lock a moment ago.
            driver.SetCodeLock(DateTime.Now);
            driver.BeginImport(path);
            ExecResultTypes result;
            try
            {
                // The import waits for the lock instead of applying the package.
                Assert.True(driver.WaitForLock(TimeSpan.FromSeconds(60)));
                // While the import waits, nothing from the package is applied yet.
                Assert.False(m_Fixture.TableExists("T_LOCK_C"));
                Assert.Equal(version.ToString(), StoredCodeVersion());
            }
            finally
            {
                // Cuts the wait short; the import then ends as a failure.
                result = driver.EndImport();
                // Clears the lock inside finally, so later tests in the shared fixture are not
                // held up even when an assertion fails.
                driver.SetCodeLock(DateTime.MinValue);
            }
            // The result is read from EndImport, after the worker has been interrupted and joined.
            Assert.Equal(ExecResultTypes.Failure, result);
            Assert.False(m_Fixture.TableExists("T_LOCK_C"));
        }
    }
}
