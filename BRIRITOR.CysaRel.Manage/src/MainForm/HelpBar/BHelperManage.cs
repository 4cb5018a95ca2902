/*
 * Reads the ConfigKey/ConfigValue rows of the AuthConfig table through the local default database
 * helper and copies the WebSite, ClientTel and QQ entries into a new MHelperInfo, which it
 * returns.
 */
using System;
using System.Data;

namespace BRIRITOR.CysaRel.Manage.MainForm.HelpBar
{
    internal class BHelperManage
    {
        public MHelperInfo GetHelperInfo()
        {
            MHelperInfo myModel = new MHelperInfo();

            String mySql = "SELECT ConfigKey,ConfigValue FROM AuthConfig";

            DataAccess.LocalDefaultHelper.DbHelper.ExecuteDataReader((IDataReader myReader, ref Boolean isContinue) =>
            {
                String myKey = myReader["ConfigKey"].ToString();
                String myValue = myReader["ConfigValue"].ToString();

                // Keys other than these three are ignored. A missing key leaves its property null,
                // and a repeated key keeps the value from the row read last.
                switch(myKey)
                {
                    case "WebSite":
                        myModel.WebSite = myValue;
                        break;

                    case "ClientTel":
                        myModel.ClientTel = myValue;
                        break;

                    case "QQ":
                        myModel.QQ = myValue;
                        break;
                }

                isContinue = true;
            },
            mySql);

            return myModel;
        }
    }
}
