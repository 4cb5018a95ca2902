/*
 * Run settings returned by IBizConfig.GetRunConfig: automatic and incremental upgrade flags,
 * whether this is the main client, and the machine code.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 运行信息
    /// </summary>
    [Serializable]
    public class MRunConfig
    {
        public bool AutoUpgrade { get; set; }

        public bool IsIncremental { get; set; }

        public bool IsMainClient { get; set; }

        public string MachineCode { get; set; }
    }
}
