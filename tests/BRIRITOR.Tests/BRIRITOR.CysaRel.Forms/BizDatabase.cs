using System;
using System.Collections.Generic;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.AuthInfo;

namespace BRIRITOR.Tests.P011
{
    /// <summary>
    /// 012's test database (a temp folder with a SQLite business database, tables given by the test, handed to
    /// DataAccess) as the forms' connection, and a logged-in user "u1" with module "01". Deleted on Dispose.
    /// </summary>
    internal sealed class BizDatabase : P012.BizDatabase
    {
        public BizDatabase(params string[] ddl)
            : base(ddl)
        {
            typeof(FrameRunConfig).GetProperty("DBConnectionConfig").SetValue(null, Connect);
            BRIRITOR.CysaRel.FlowManage.MSoftwareDefine software = new BRIRITOR.CysaRel.FlowManage.MSoftwareDefine();
            typeof(BRIRITOR.CysaRel.FlowManage.MSoftwareDefine).GetProperty("ClientVerion").SetValue(software, new Version(1, 0));
            typeof(FrameRunConfig).GetProperty("SoftwareDefine").SetValue(null, software);
            // The forms' settings (and their mapping resources) as the program's start sets them up.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BRIRITOR.CysaRel.Forms.FormConfig).TypeHandle);
            UserPersonalize.ModuleCollection = new List<MModuleDefine> { new MModuleDefine { ModuleId = "01", ModuleName = "Bills" } };
            typeof(UserPersonalize).GetProperty("UserInfo").SetValue(null, new MUserDefine { UserId = "u1" });
        }

        public object Scalar(string sql)
        {
            return Scalar(BizFile, sql);
        }
    }
}
