/*
 * Renames the columns of DataTables to short letter aliases and later restores the original names,
 * keeping one mapping per processed table. FormatTableAlias builds a mapping from the first table
 * of a DataSet, renaming its columns in place, and records it in AliasCollection. It then applies
 * the same renames to every other table in the set. RecoveryFromAlias uses a stored mapping to
 * turn alias columns back into their original names.
 */
namespace BRIRITOR.DataManage.Bll
{
    using BRIRITOR.Common;
    using BRIRITOR.Common.DBUtility;
    using BRIRITOR.DataManage.Model;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Runtime.CompilerServices;

    internal class AliasManage
    {
        /// <summary>
        /// Number fed into the table alias format. It starts at 1 and grows by one on each
        /// CreateAlias call, and each instance counts on its own.
        /// </summary>
        private int m_AliasIndex;
        private List<MAliasMapping> m_AliasCollection;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AliasManage()
        {
            ObfuscatorRuntime.RuntimeStartup.Initialize();
            this.AliasCollection = new List<MAliasMapping>();
            this.m_AliasIndex = 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private MAliasMapping CreateAlias(DataTable myTable, MBizTable myConfig)
        {
            MAliasMapping model = null;
            // Up to 26 columns fit the single letters A to Z, so a 27th column switches to the
            // two-letter scheme.
            if (myTable.Columns.Count > 26)
            {
                model = this.CreateAliasOfMore(myTable, myConfig);
            }
            else
            {
                model = this.CreateAliasOfLess(myTable, myConfig);
            }
            // The number is read before the increment, so an instance's first table gets 1 and its
            // second gets 2.
            model.TableAlias = string.Format(ObfuscatorStrings.StringTable.Get(0x92), this.m_AliasIndex);
            this.m_AliasIndex++;
            return model;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private MAliasMapping CreateAliasOfLess(DataTable myTable, MBizTable myConfig)
        {
            MAliasMapping mapping = new MAliasMapping();
            mapping.TableName = myConfig.TableName;
            for (int i = 0; i < myTable.Columns.Count; i++)
            {
                string columnName = myTable.Columns[i].ColumnName;
                // 0x41 is 'A', so column 0 becomes A and column 25 becomes Z. The caller only
                // sends tables with at most 26 columns here.
                string aliasName = ((char) (0x41 + i)).ToString();
                MColumnInfo info = new MColumnInfo(columnName, aliasName, myTable.Columns[i].DataType.ToString(), myTable.Columns[i].MaxLength);
                // The original name was captured first. The mapping key therefore stays the
                // original name while the table now carries the alias.
                myTable.Columns[i].ColumnName = aliasName;
                mapping.FieldMapping.Add(columnName, info);
            }
            return mapping;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private MAliasMapping CreateAliasOfMore(DataTable myTable, MBizTable myConfig)
        {
            MAliasMapping mapping = new MAliasMapping();
            mapping.TableName = myConfig.TableName;
            // Prefix stays empty for the first 26 columns and is recomputed for each later column.
            string prefix = string.Empty;
            int letterIndex = 0;
            for (int i = 0; i < myTable.Columns.Count; i++)
            {
                string columnName = myTable.Columns[i].ColumnName;
                // Columns from index 26 on get a prefix letter plus a suffix letter. For example,
                // i=26 gives "AA", i=27 gives "AB", and i=52 gives "BA". Earlier columns keep a
                // single letter because prefix is still empty.
                if (i >= 0x1a)
                {
                    // Example i=30: 30/26-1 gives 0, so the prefix is A; 30%26 gives 4, so the
                    // suffix is E; the alias is AE.
                    letterIndex = (i / 0x1a) - 1;
                    prefix = ((char) (letterIndex + 0x41)).ToString();
                    letterIndex = i % 0x1a;
                }
                else
                {
                    letterIndex = i;
                }
                string aliasName = prefix + ((char) (0x41 + letterIndex)).ToString();
                MColumnInfo info = new MColumnInfo(columnName, aliasName, myTable.Columns[i].DataType.ToString(), myTable.Columns[i].MaxLength);
                myTable.Columns[i].ColumnName = aliasName;
                mapping.FieldMapping.Add(columnName, info);
            }
            return mapping;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FormatTableAlias(DataSet mySource, ref MBizTable myConfig)
        {
            // An empty DataSet has no first table to build a mapping from, so it is rejected as a
            // parameter error.
            if (mySource.Tables.Count == 0)
            {
                throw new DataManageException(Properties.Resources.H_001, ExceptionType.ParamError);
            }
            // Only the first table defines the mapping, and its columns are renamed during this
            // call.
            MAliasMapping item = this.CreateAlias(mySource.Tables[0], myConfig);
            myConfig.TableAliasName = item.TableAlias;
            this.AliasCollection.Add(item);
            // Later tables are looked up by the original names held as mapping keys, so each must
            // contain every column of the first table.
            for (int i = 1; i < mySource.Tables.Count; i++)
            {
                this.UpdateFieldAlias(mySource.Tables[i], item);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable RecoveryFromAlias(DataTable myTable, MAliasMapping myMapping)
        {
            if (myTable == null)
            {
                throw new DataManageException(ExceptionType.TypeError, ObfuscatorStrings.StringTable.Get(0xa6));
            }
            if (myMapping == null)
            {
                throw new DataManageException(ExceptionType.TypeError, ObfuscatorStrings.StringTable.Get(0xb8));
            }
            // The table takes back the original table name stored in the mapping.
            myTable.TableName = myMapping.TableName;
            foreach (string columnName in myMapping.FieldMapping.Keys)
            {
                string aliasName = myMapping.FieldMapping[columnName].AliasName;
                // Entries whose alias column is absent are skipped, so a table holding only some
                // of the columns is still restored.
                if (myTable.Columns.Contains(aliasName))
                {
                    myTable.Columns[aliasName].ColumnName = columnName;
                }
            }
            return myTable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateFieldAlias(DataTable myTable, MAliasMapping myModel)
        {
            foreach (string columnName in myModel.FieldMapping.Keys)
            {
                // The indexer finds the column by its original name and renames it to the alias
                // recorded for that name.
                myTable.Columns[columnName].ColumnName = myModel.FieldMapping[columnName].AliasName;
            }
        }

        public List<MAliasMapping> AliasCollection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.m_AliasCollection;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set => 
                this.m_AliasCollection = value;
        }
    }
}
