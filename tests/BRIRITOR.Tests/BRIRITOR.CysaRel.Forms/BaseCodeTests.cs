/*
 * Adds two user codes of different types through BBaseCodeManage on a throwaway database holding
 * only Sys_L_User_Code, then checks that listing by type returns just the matching code and that
 * the user id is stored on the row.
 */
using System.Collections.Generic;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.Forms.BaseData;
using Xunit;

namespace BRIRITOR.Tests.P011
{
    public class BaseCodeTests
    {
        const string UserCodeTable = "CREATE TABLE Sys_L_User_Code (UUID TEXT PRIMARY KEY, CodeType TEXT, CodeId TEXT, CodeName TEXT, CodeEx1 TEXT, CodeEx2 TEXT, CodeEx3 TEXT, CodeEx4 TEXT, CodeEx5 TEXT, CodeEx6 TEXT, CodeEx7 TEXT, CodeEx8 TEXT, CodeEx9 TEXT, CodeEx10 TEXT, UserId TEXT, CreateTime DATETIME DEFAULT CURRENT_TIMESTAMP)";

        [Fact]
        public void BaseCode_IsAdded_AndListedUnderItsType()
        {
            using (BizDatabase db = new BizDatabase(UserCodeTable))
            {
                BBaseCodeManage manager = new BBaseCodeManage();
                string userId = UserLocalConfig.GetCurrentBaseDataUserId();
                MUserCode red = new MUserCode(true) { UUID = "c1", CodeType = "Color", CodeId = "01", CodeName = "Red", UserSign = userId };
                MUserCode kilo = new MUserCode(true) { UUID = "c2", CodeType = "Unit", CodeId = "01", CodeName = "kg", UserSign = userId };
                manager.UpdateUserBaseData(red);
                manager.UpdateUserBaseData(kilo);

                // Both codes share CodeId "01" and differ only in CodeType, so a single result
                // shows the list is filtered by type.
                List<MUserCode> colors = manager.GetUserCodeCollection("Color");
                Assert.Single(colors);
                Assert.Equal("Red", colors[0].CodeName);
                // The UserSign value set above is read back from the UserId column, showing where
                // the mapping stores it.
                Assert.Equal(userId, db.Scalar("select UserId from Sys_L_User_Code where UUID='c1'"));
            }
        }
    }
}
