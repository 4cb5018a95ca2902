/*
 * One code table to upgrade. It carries the server table's name, alias, caption and primary key.
 * Version and ModifyDate are plain strings. SeqId and the package and update kinds come next. Then
 * the Local-prefixed names point to the local table, its parent, the mapping table, and the mark
 * and sort columns. FieldCollection lists the columns and Items the data files; both stay null
 * until assigned.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 代码表
    /// </summary>
    [Serializable]
    public class MCodeTable
    {
        public string TableName { get; set; }

        public string TableAlias { get; set; }

        public string TableCaption { get; set; }

        public string TablePrimary { get; set; }

        public string Version { get; set; }

        public string ModifyDate { get; set; }

        public int SeqId { get; set; }

        public CodePackageTypes PackageType { get; set; }

        public CodeUpdateTypes UpdateType { get; set; }

        public string LocalTableName { get; set; }

        public string LocalPrimary { get; set; }

        public string LocalMark { get; set; }

        public string LocalOneSignName { get; set; }

        public string LocalSortName { get; set; }

        public string ParentPrimary { get; set; }

        public string LocalParentTableName { get; set; }

        public string LocalParentPrimary { get; set; }

        public string MappingTableName { get; set; }

        public string LocalParentBizMark { get; set; }

        public string LocalBizMark { get; set; }

        public List<MCodeField> FieldCollection { get; set; }

        public List<MCodeFile> Items { get; set; }
    }
}
