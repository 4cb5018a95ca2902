/*
 * Exercises DataAccess and the local-config helpers against the temporary SQLite files that
 * BizDatabase builds. The checks cover InitConfig creating LocalConfig.db3 in the assist folder, a
 * user saved and loaded through BizEntityHelper, an address read from LocalDefault.db by its type,
 * and local parameters kept by BParamsManage. Each test opens its own BizDatabase in a using
 * block, so InitConfig runs on a fresh folder and that folder is removed afterwards.
 */
using System.IO;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.LocalConfig;
using Xunit;

namespace BRIRITOR.Tests.P012
{
    public class DataAccessTests
    {
        /// <summary>
        /// Internal so that other tests can build the same tables. These two are the only tables
        /// the user round trip below creates.
        /// </summary>
        internal const string UsersTable = "CREATE TABLE T_SD_USERS (UserId TEXT PRIMARY KEY, UserAccount TEXT, UserName TEXT, UserPassword TEXT, CloudAccount TEXT, DepartmentId TEXT, LevelCode TEXT, UserState INT, DataAuthority INT, AccountType INT, IsSystemUser INT, Remark TEXT, CreateTime DATETIME, ModifySign TEXT)";
        internal const string UserRoleTable = "CREATE TABLE T_SD_USERROLE (UserRoleId TEXT PRIMARY KEY, UserId TEXT, RoleId TEXT)";

        [Fact]
        public void InitConfig_CreatesLocalConfig_AndSavesAndReadsBackAUser()
        {
            using (BizDatabase db = new BizDatabase(UsersTable, UserRoleTable))
            {
                Assert.True(File.Exists(db.AssistFolder + "LocalConfig.db3"));

                MUserDefine user = new MUserDefine(true);
                user.UserId = "u1";
                user.UserAccount = "admin";
                user.UserName = "Administrator";
                // Setting both enum properties lets the read-back asserts show that enum values
                // survive the save and the load.
                user.State = UserStates.Disable;
                user.AccountType = AccountTypes.Super;
                DataAccess.BizEntityHelper.UpdateModel(user);

                // Looks the record up by the key "u1" set above.
                MUserDefine read = DataAccess.BizEntityHelper.GetModel<MUserDefine>("u1");
                Assert.NotNull(read);
                Assert.Equal("admin", read.UserAccount);
                Assert.Equal("Administrator", read.UserName);
                Assert.Equal(UserStates.Disable, read.State);
                Assert.Equal(AccountTypes.Super, read.AccountType);
            }
        }

        [Fact]
        public void LocalDefault_IsCreatedWithItsSchema_AndAnAddressIsReadByType()
        {
            using (BizDatabase db = new BizDatabase())
            {
                // With no address rows yet, the lookup gives an empty string, not null.
                Assert.Equal(string.Empty, UserLocalConfig.GetUpgradeAddress());
                // The row is written straight into the file over a separate connection, so the
                // read below must come from disk. It is stored with type "Upgrade" but queried as
                // "UPGRADE", so the test passes only if the type match ignores case.
                BizDatabase.Execute(db.AssistFolder + "LocalDefault.db", "INSERT INTO Sys_C_Address VALUES ('1','http://127.0.0.1:8080/upgrade','Upgrade')");
                Assert.Equal("http://127.0.0.1:8080/upgrade", UserLocalConfig.GetAddress("UPGRADE"));
            }
        }

        [Fact]
        public void LocalParam_IsStoredEncrypted_AndReadBackPlain()
        {
            using (BizDatabase db = new BizDatabase())
            {
                BParamsManage manage = new BParamsManage();
                manage.UpdateLocalParam("AutoBakFullDays", "7");

                Assert.Equal("7", manage.GetLocalParam("AutoBakFullDays"));
                // Reads the raw column without going through BParamsManage. The stored text must
                // differ from "7" even though GetLocalParam returned "7".
                object onDisk = BizDatabase.Scalar(db.AssistFolder + "LocalConfig.db3", "select Params_Value from Sys_L_Params where Params_Id='AutoBakFullDays'");
                Assert.NotNull(onDisk);
                Assert.NotEqual("7", onDisk.ToString());

                // Writes the same id a second time. The count of 1 below shows the value is
                // replaced, not added as a second row; count(*) comes back from SQLite as a 64-bit
                // integer, hence 1L.
                manage.UpdateLocalParam("AutoBakFullDays", "14");
                Assert.Equal("14", manage.GetLocalParam("AutoBakFullDays"));
                Assert.Equal(1L, BizDatabase.Scalar(db.AssistFolder + "LocalConfig.db3", "select count(*) from Sys_L_Params"));
            }
        }

        [Fact]
        public void LocalParam_Missing_GivesNullOrStoresTheDefault()
        {
            using (BizDatabase db = new BizDatabase())
            {
                BParamsManage manage = new BParamsManage();
                Assert.Null(manage.GetLocalParam("NoSuchParam"));
                // An unknown id asked for with a default returns that default and stores it, so
                // the next call, made without a default, already reads "3".
                Assert.Equal("3", manage.GetLocalParam("MaxLogDays", "3"));
                Assert.Equal("3", manage.GetLocalParam("MaxLogDays"));
            }
        }
    }
}
