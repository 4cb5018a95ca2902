using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Text;
using Microsoft.CSharp;

namespace ClientUpgradeExample
{
    /// <summary>
    /// What the example publishes on the upgrade server (the layout stubs/CenterServer/UpgradeServer.cs reads) and the
    /// offline code package it imports: a program file, a script package and a code table.
    /// </summary>
    public static class Edition
    {
        /// <summary>Script package 1: the tables of the edition, and a notice row (";/" separates the batches).</summary>
        public const string SCRIPT =
            "CREATE TABLE T_EXAMPLE_AREA (AREA_CODE VARCHAR(10), AREA_NAME VARCHAR(50));/\n" +
            "CREATE TABLE T_EXAMPLE_NOTICE (NOTICE_ID VARCHAR(10), TITLE VARCHAR(100));/\n" +
            "INSERT INTO T_EXAMPLE_NOTICE VALUES ('1', 'Client 2.0 is out');\n";

        const string AREA_TABLE = "T_EXAMPLE_AREA";

        /// <summary>
        /// Publishes program version 2.0.0.0 of the example's software with script package 1 and code table version 1
        /// (areas 01 North and 02 South).
        /// </summary>
        public static void Publish(string editionsDir)
        {
            string root = Path.Combine(editionsDir, Program.SOFTWARE_ID);
            WriteProgram(Path.Combine(root, "Client", "2.0.0.0", Program.CLIENT_MAIN_NAME), "2.0.0.0");
            Directory.CreateDirectory(Path.Combine(root, "Script"));
            File.WriteAllText(Path.Combine(root, "Script", "C1.sql"), SCRIPT);
            WriteCodeTable(Path.Combine(root, "Code", "1"), "Mapping.xml", "01:North", "02:South");
        }

        /// <summary>The client program's main file: an empty program that carries its file version.</summary>
        public static void WriteProgram(string path, string version)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var parameters = new CompilerParameters { OutputAssembly = path, GenerateExecutable = true };
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters,
                "[assembly: System.Reflection.AssemblyFileVersion(\"" + version + "\")] static class ExampleClient { static void Main() { } }");
            if (results.Errors.HasErrors)
                throw new InvalidOperationException(results.Errors[0].ToString());
        }

        /// <summary>The area code table: its mapping (the table's fields) and its data file, one record per "code:name".</summary>
        static void WriteCodeTable(string directory, string mappingName, params string[] areas)
        {
            Directory.CreateDirectory(directory);
            File.WriteAllText(Path.Combine(directory, mappingName),
                "<RalteRo><Table><TableName>" + AREA_TABLE + "</TableName><TableCaption>Areas</TableCaption>" +
                "<PackageType>Xml</PackageType><UpdateType>Standard</UpdateType><Fields>" +
                "<Field><FileName>AREA_CODE</FileName><FieldAlias>Code</FieldAlias><FileType>String</FileType></Field>" +
                "<Field><FileName>AREA_NAME</FileName><FieldAlias>Name</FieldAlias><FileType>String</FileType></Field>" +
                "</Fields></Table></RalteRo>");
            var records = new StringBuilder("<Update>");
            foreach (string area in areas)
            {
                string[] parts = area.Split(':');
                records.AppendFormat("<Record IsForceUpdate=\"0\" IsNew=\"1\"><Code>{0}</Code><Name>{1}</Name></Record>", parts[0], parts[1]);
            }
            File.WriteAllText(Path.Combine(directory, AREA_TABLE + ".xml"), records.Append("</Update>").ToString(), new UTF8Encoding(false));
        }

        /// <summary>
        /// An offline code package of the given code version (what the updater's import reads): Updater.exe.config (the
        /// UpgradeInfo with its code tables), UpdateMapping.xml and the data file, zipped with the updater's password.
        /// </summary>
        public static string WriteOfflinePackage(string directory, int codeVersion, params string[] areas)
        {
            string contentDir = Path.Combine(directory, "Code" + codeVersion);
            WriteCodeTable(contentDir, "UpdateMapping.xml", areas);
            File.WriteAllText(Path.Combine(contentDir, "Updater.exe.config"),
                "<UpgradeInfo><ResultCode>1000</ResultCode><CodeInfo><CodeVersion>" + codeVersion + "</CodeVersion><CodeTables>" +
                "<CodeTable><Name>" + AREA_TABLE + "</Name><Caption>Areas</Caption><SeqId>1</SeqId>" +
                "<DataFiles><DataFile><FileName>" + AREA_TABLE + ".xml</FileName></DataFile></DataFiles></CodeTable>" +
                "</CodeTables></CodeInfo></UpgradeInfo>");
            string packagePath = contentDir + ".bin";
            new ICSharpCode.SharpZipLib.Zip.FastZip { Password = "Updater.exe" }.CreateZip(packagePath, contentDir, false, null);
            return packagePath;
        }
    }
}
