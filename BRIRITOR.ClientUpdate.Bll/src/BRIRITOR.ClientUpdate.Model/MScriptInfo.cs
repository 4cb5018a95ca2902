/*
 * A script package, held as a version string plus the script body text.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 脚本包
    /// </summary>
    [Serializable]
    public class MScriptInfo
    {
        public string ScriptVersion { get; set; }

        public string ScriptBody { get; set; }
    }
}
