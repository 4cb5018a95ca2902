/*
 * Hint shown for an upgrade: the client title and the hint text.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 升级提示
    /// </summary>
    [Serializable]
    public class MUpgradeHint
    {
        public string ClientTitle { get; set; }

        public string UpdateHint { get; set; }
    }
}
