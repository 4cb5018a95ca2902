/*
 * Holds the WebSite, ClientTel and QQ values BHelperManage loads from AuthConfig.
 */
using System;

namespace BRIRITOR.CysaRel.Manage.MainForm.HelpBar
{
    internal class MHelperInfo
    {
        public String WebSite { get; set; }

        public String ClientTel { get; set; }

        public String QQ { get; set; }
    }
}
