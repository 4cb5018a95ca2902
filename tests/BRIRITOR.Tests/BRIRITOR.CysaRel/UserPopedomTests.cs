/*
 * Tests BUserPopedom.GetModuleList, which takes the full module list and returns the part a user
 * may use, with role data from T_SD_ROLES and T_SD_RIGHT. The module list holds "0101", "0102" and
 * "0201", and each user holds a single role. A normal role's right grants exactly the module id
 * stored. A role whose IsSystemRole is 1 and whose right is "01" grants every module whose id
 * begins with "01". A super account gets the passed list back unchanged, with no database opened.
 */
using System.Collections.Generic;
using BRIRITOR.CysaRel.AuthInfo;
using Xunit;

namespace BRIRITOR.Tests.P012
{
    public class UserPopedomTests
    {
        const string RoleTable = "CREATE TABLE T_SD_ROLES (RoleId TEXT PRIMARY KEY, RoleName TEXT, IsSystemRole INT, Remark TEXT)";
        const string RightTable = "CREATE TABLE T_SD_RIGHT (PopedomId TEXT PRIMARY KEY, RoleID TEXT, ModuleId TEXT)";

        /// <summary>
        /// Builds a new list on each call, so one test cannot affect another through a shared list.
        /// </summary>
        static List<MModuleDefine> Modules()
        {
            return new List<MModuleDefine>
            {
                new MModuleDefine { ModuleId = "0101", ModuleName = "Backup" },
                new MModuleDefine { ModuleId = "0102", ModuleName = "Recovery" },
                new MModuleDefine { ModuleId = "0201", ModuleName = "Settings" }
            };
        }

        static MUserDefine NormalUser(string roleId)
        {
            return new MUserDefine
            {
                UserId = "u1",
                AccountType = AccountTypes.Normal,
                RoleList = new List<MUserRole> { new MUserRole { UserId = "u1", RoleId = roleId } }
            };
        }

        [Fact]
        public void NormalRole_WithoutTheModuleRight_IsRefusedIt()
        {
            using (new BizDatabase(RoleTable, RightTable,
                "INSERT INTO T_SD_ROLES VALUES ('R1','Operator',0,'')",
                "INSERT INTO T_SD_RIGHT VALUES ('P1','R1','0101')"))
            {
                MUserDefine user = NormalUser("R1");
                // Stored in ModuleList because IsIncluedModule is checked against it.
                user.ModuleList = new BUserPopedom().GetModuleList(user, Modules());

                Assert.True(user.IsIncluedModule("0101"));
                Assert.False(user.IsIncluedModule("0102"));
                Assert.False(user.IsIncluedModule("0201"));
            }
        }

        [Fact]
        public void SystemRole_GrantsEveryModuleUnderItsPrefix()
        {
            // R2 is a system role with the right "01": "0101" and "0102" begin with it and are
            // granted, while "0201" does not and is refused.
            using (new BizDatabase(RoleTable, RightTable,
                "INSERT INTO T_SD_ROLES VALUES ('R2','System',1,'')",
                "INSERT INTO T_SD_RIGHT VALUES ('P2','R2','01')"))
            {
                MUserDefine user = NormalUser("R2");
                user.ModuleList = new BUserPopedom().GetModuleList(user, Modules());

                Assert.True(user.IsIncluedModule("0101"));
                Assert.True(user.IsIncluedModule("0102"));
                Assert.False(user.IsIncluedModule("0201"));
            }
        }

        [Fact]
        public void SuperAccount_GetsAllModules_WithoutReadingRoles()
        {
            List<MModuleDefine> modules = Modules();
            MUserDefine user = new MUserDefine { UserId = "admin", AccountType = AccountTypes.Super };
            // Assert.Same requires the very list passed in, not a filtered copy. No BizDatabase is
            // created here, so this passes without the role tables.
            Assert.Same(modules, new BUserPopedom().GetModuleList(user, modules));
        }
    }
}
