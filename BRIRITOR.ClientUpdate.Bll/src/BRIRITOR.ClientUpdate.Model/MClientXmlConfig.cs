/*
 * Client path, title and main program name, plus RealizeComponent and RealizeNameSpace, which name
 * where the IBizConfig implementation lives; FileFilter is a string array that is null until set.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// configuration.xml 中的客户端配置
    /// </summary>
    [Serializable]
    public class MClientXmlConfig
    {
        public string ClientPath { get; set; }

        public string ClientTitle { get; set; }

        public string ClientMainName { get; set; }

        public string RealizeComponent { get; set; }

        public string RealizeNameSpace { get; set; }

        public string[] FileFilter { get; set; }
    }
}
