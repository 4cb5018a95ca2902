/*
 * One file of a package, with its relative path, version and MD5 text; MAssembleInfo and
 * MSelfUpgrade hold lists of these.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 程序集文件
    /// </summary>
    [Serializable]
    public class MAssembleFile
    {
        public string FileName { get; set; }

        public string RelationPath { get; set; }

        public string Version { get; set; }

        public string FileMd5 { get; set; }

        public bool IsAssemblyFile { get; set; }
    }
}
