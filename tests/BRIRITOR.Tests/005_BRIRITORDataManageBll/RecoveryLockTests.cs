using System;
using System.IO;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.Check;
using BRIRITOR.CysaRel.LocalConfig;
using BRIRITOR.DataManage.Bll;
using BRIRITOR.DataManage.Bll.Properties;
using Xunit;

namespace BRIRITOR.Tests.P005
{
    /// <summary>
    /// The one-hour recovery lock that RecoveryFlowManage takes around a recovery and that Ctrl+Alt+U
    /// ends: the "Recovery" row of Sys_L_Params in the business database, through BLocalParamsManage.
    /// </summary>
    public class RecoveryLockTests
    {
        [Fact]
        public void RecoveryLock_IsTakenByBeginRecoveryAndReleasedByEndRecovery()
        {
            using (BizDatabase db = new BizDatabase())
            {
                db.Exec("CREATE TABLE Sys_L_Params (Params_Id TEXT NOT NULL PRIMARY KEY, Params_Value TEXT, Lock_Time DATETIME)");
                MClientConnect connect = new MClientConnect();
                connect.DbType = DatabaseTypes.SQLite;
                connect.DbConnectString = "Data Source=" + Path.Combine(db.Folder, "biz.db");
                DataAccess.InitConfig(connect, null);
                BLocalParamsManage manage = new BLocalParamsManage();

                MRunParam lockParams = manage.GetRecoveryParams();
                Assert.Equal(Constraint.PARAMS_UNLOCK, lockParams.ParamsValue);

                manage.BeginRecovery(lockParams);
                MRunParam locked = manage.GetRecoveryParams();
                Assert.NotEqual(Constraint.PARAMS_UNLOCK, locked.ParamsValue);
                Assert.True((DateTime.Now - locked.LockTime).TotalHours < 1);

                manage.EndRecovery(null);
                Assert.Equal(Constraint.PARAMS_UNLOCK, manage.GetRecoveryParams().ParamsValue);
            }
        }
    }
}
