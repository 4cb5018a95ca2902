/*
 * Builds an offline code package in steps. Each Script or CodeTable call adds one code-table
 * entry, one mapping entry and one data file. Save writes these into a folder named after the
 * package and zips that folder into a .bin file beside it. The builders and the file map only
 * grow, so Save writes everything added so far.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BRIRITOR.Tests.P008
{
    /// <summary>
    /// Writes an offline code package the way the updater reads it: Updater.exe.config (the
    /// UpgradeInfo with its code tables), UpdateMapping.xml (the table definitions) and the data
    /// files, zipped with the password the updater opens it with.
    /// </summary>
    public class CodePackage
    {
        readonly StringBuilder m_Tables = new StringBuilder();
        readonly StringBuilder m_Mapping = new StringBuilder();
        /// <summary>
        /// Keyed by file name, so a second table naming the same file replaces the first one's
        /// content, though both tables still list that file.
        /// </summary>
        readonly Dictionary<string, string> m_Files = new Dictionary<string, string>();
        /// <summary>
        /// Raised before each use, so the first table added gets SeqId 1 and the second gets 2, in
        /// call order.
        /// </summary>
        int m_SeqId;

        public CodePackage Script(string tableName, string packageType, string fileName, string content)
        {
            // With empty field XML, a script's mapping entry carries no Fields element.
            return Table(tableName, packageType, "", fileName, content);
        }

        public CodePackage CodeTable(string tableName, string fields, string fileName, string content)
        {
            var fieldXml = new StringBuilder("<Fields>");
            // Fields come as comma-separated column:alias:type triples.
            // "AREA_CODE:Code:String,AREA_NAME:Name:String" gives two Field elements, the first
            // with FileName AREA_CODE, FieldAlias Code and FileType String; a field with fewer
            // than three parts throws IndexOutOfRangeException.
            foreach (string field in fields.Split(','))
            {
                string[] parts = field.Split(':');
                fieldXml.AppendFormat("<Field><FileName>{0}</FileName><FieldAlias>{1}</FieldAlias><FileType>{2}</FileType></Field>", parts[0], parts[1], parts[2]);
            }
            fieldXml.Append("</Fields>");
            // Code tables are always mapped with package type Xml.
            return Table(tableName, "Xml", fieldXml.ToString(), fileName, content);
        }

        CodePackage Table(string tableName, string packageType, string fieldXml, string fileName, string content)
        {
            m_SeqId++;
            m_Tables.AppendFormat("<CodeTable><Name>{0}</Name><Caption>{0}</Caption><SeqId>{1}</SeqId><DataFiles><DataFile><FileName>{2}</FileName></DataFile></DataFiles></CodeTable>",
                tableName, m_SeqId, fileName);
            m_Mapping.AppendFormat("<Table><TableName>{0}</TableName><PackageType>{1}</PackageType><UpdateType>Standard</UpdateType>{2}</Table>",
                tableName, packageType, fieldXml);
            m_Files[fileName] = content;
            return this;
        }

        public string Save(string directory, string name, int codeVersion)
        {
            // CreateDirectory leaves an existing folder as it is, so files from an earlier Save
            // under the same name stay there and are zipped too.
            string contentDir = Path.Combine(directory, name);
            Directory.CreateDirectory(contentDir);
            File.WriteAllText(Path.Combine(contentDir, "Updater.exe.config"),
                "<UpgradeInfo><ResultCode>1000</ResultCode><CodeInfo><CodeVersion>" + codeVersion + "</CodeVersion><CodeTables>" +
                m_Tables + "</CodeTables></CodeInfo></UpgradeInfo>");
            File.WriteAllText(Path.Combine(contentDir, "UpdateMapping.xml"), "<RalteRo>" + m_Mapping + "</RalteRo>");
            foreach (var file in m_Files)
                File.WriteAllText(Path.Combine(contentDir, file.Key), file.Value, new UTF8Encoding(false));

            string packagePath = Path.Combine(directory, name + ".bin");
            var zip = new ICSharpCode.SharpZipLib.Zip.FastZip();
            zip.Password = "Updater.exe";
            // Not recursive and with no filter, so every top-level file of the content folder goes
            // into the archive.
            zip.CreateZip(packagePath, contentDir, false, null);
            return packagePath;
        }
    }
}
