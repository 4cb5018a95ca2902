// REPLACEMENT UPGRADE SERVER (stand-in, see README, "stubs/").
// The client updater's upgrade server (part 008, BRIRITOR.ClientUpdate.Bll) is not to be had. This one shares the center's
// HttpListener on 127.0.0.1 and answers what 008 sends and parses, written from the client's side (BReportManage,
// FileDownload, FileFlowManage). Nothing is canned: every reply is made from the folder of published editions given with
// --editions, read again on each request. Any part of it may be missing:
//   DIR/<SoftwareId>/Client/<Version>/...               the main client's program files at that version (sub folders kept)
//   DIR/<SoftwareId>/Tools/<ToolId>/<Version>/...       a tool's program files at that version
//   DIR/<SoftwareId>/Script/C<n>.sql                    script package n (SQL text, UTF-8), n = 1, 2, ...
//   DIR/<SoftwareId>/Code/<CodeVersion>/Mapping.xml     the code tables of that code version (RalteRo/Table/TableName)
//   DIR/<SoftwareId>/Code/<CodeVersion>/<TableName>.<ext>   the data file(s) of a table
// The client inflates every file it downloads but the code data files, so all others go out compressed (014's SharpZip).
//   POST /ClientUpgrade                                      the check: <UpgradeRequest> in, <UpgradeInfo> out
//   GET  /ClientUpgrade/<SoftwareId>/Client/<Version>/Client.xml   the policy file (MAssembleInfo as XML), compressed
//   GET  /ClientUpgrade/<SoftwareId>/Client/<Version>/<path>       a program file, compressed
//   GET  /ClientUpgrade/<SoftwareId>/Tools/<ToolId>/<Version>/...  the same for a tool
//   GET  /ClientUpgrade/<SoftwareId>/ClientScript/C/C<n>.pkg       script package n (MScriptInfo, binary), compressed
//   GET  /ClientUpgrade/<SoftwareId>/Code/<CodeVersion>/Mapping.xml    the mapping, compressed
//   GET  /ClientUpgrade/<SoftwareId>/Code/<CodeVersion>/<data file>    a table's data file, as it is
// Every GET answers a Range like /file/; repeated slashes are one, and anything else is 404.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Common.Compress;
using BRIRITOR.Common.IO;

namespace CenterServer
{
    public class UpgradeServer
    {
        private const string Valid = "1000";
        private const string UnknownSoftware = "2001";
        private const string PolicyFileName = "Client.xml";
        private const string MappingFileName = "Mapping.xml";

        private delegate bool Parser<T>(string text, out T value);

        private readonly string m_Editions;
        private readonly string m_BaseUrl;
        private readonly ICompressor m_Compressor = CompressorFactory.GetCompressor(CompressorType.SharpZip);

        public UpgradeServer(string editions, string baseUrl)
        {
            m_Editions = editions;
            m_BaseUrl = baseUrl;
        }

        public void Serve(HttpListenerContext context, string path)
        {
            if (context.Request.HttpMethod == "POST" && path == "/ClientUpgrade")
            {
                string reply = Check(Encoding.UTF8.GetString(Center.ReadAll(context.Request.InputStream)).TrimStart('\uFEFF'));
                if (reply == null)
                    Center.Write(context.Response, 400, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("not an UpgradeRequest"));
                else
                    Center.Write(context.Response, 200, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(reply));
                return;
            }
            byte[] data = context.Request.HttpMethod == "GET" ? Download(path) : null;
            if (data == null)
                Center.NotFound(context.Response);
            else
                Center.ServeBytes(context, data);
        }

        #region folder of editions

        /// <summary>A single folder or file name: no separator, not "." or "..".</summary>
        private static bool IsName(string name)
        {
            return name.Length > 0 && name != "." && name != ".." && name.IndexOf('\\') < 0
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>The sub folder of that name, or null.</summary>
        private static string Folder(string parent, string name)
        {
            string dir = parent == null || !IsName(name) ? null : Path.Combine(parent, name);
            return dir != null && Directory.Exists(dir) ? dir : null;
        }

        /// <summary>The names of the sub folders (none when the folder is null).</summary>
        private static IEnumerable<string> SubFolders(string dir)
        {
            return dir == null ? Enumerable.Empty<string>() : Directory.GetDirectories(dir).Select(Path.GetFileName);
        }

        /// <summary>The names that parse, with their values, in ascending order of value.</summary>
        private static List<KeyValuePair<T, string>> Parsed<T>(IEnumerable<string> names, Parser<T> parse)
        {
            var found = new List<KeyValuePair<T, string>>();
            foreach (string name in names)
            {
                T value;
                if (parse(name, out value))
                    found.Add(new KeyValuePair<T, string>(value, name));
            }
            return found.OrderBy(p => p.Key).ToList();
        }

        private static List<KeyValuePair<Version, string>> Versions(string dir)
        {
            return Parsed<Version>(SubFolders(dir), Version.TryParse);
        }

        private static bool Number(string text, out int value)
        {
            return int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>C&lt;n&gt;.sql of Script/ by n.</summary>
        private static Dictionary<int, string> Scripts(string home)
        {
            var scripts = new Dictionary<int, string>();
            string dir = Folder(home, "Script");
            if (dir == null)
                return scripts;
            foreach (string path in Directory.GetFiles(dir))
            {
                string name = Path.GetFileName(path);
                int number;
                if (name.StartsWith("C") && name.EndsWith(".sql") && Number(name.Substring(1, name.Length - 5), out number))
                    scripts[number] = path;
            }
            return scripts;
        }

        /// <summary>The tables of a code version's Mapping.xml, in its order.</summary>
        private static List<XElement> Tables(string dir)
        {
            string mapping = Path.Combine(dir, MappingFileName);
            return File.Exists(mapping) ? XDocument.Load(mapping).Elements("RalteRo").Elements("Table").ToList() : new List<XElement>();
        }

        /// <summary>The data files of a table: &lt;TableName&gt;.&lt;ext&gt;.</summary>
        private static List<string> DataFiles(string dir, string table)
        {
            return Directory.GetFiles(dir).Where(f => Path.GetFileName(f) != MappingFileName && Path.GetExtension(f).Length > 1
                && Path.GetFileNameWithoutExtension(f) == table).OrderBy(f => f, StringComparer.Ordinal).ToList();
        }

        private static string Text(XElement parent, string name)
        {
            XElement e = parent == null ? null : parent.Element(name);
            return e == null ? string.Empty : e.Value;
        }

        #endregion

        #region the check

        /// <summary>The reply to an UpgradeRequest, or null when the text is not one.</summary>
        private string Check(string xml)
        {
            XElement software;
            try
            {
                XElement request = XDocument.Parse(xml).Root;
                software = request.Name == "UpgradeRequest" ? request.Element("Software") : null;
            }
            catch (XmlException)
            {
                software = null;
            }
            if (software == null)
                return null;
            string sid = Text(software, "SoftwareId");
            string home = Folder(m_Editions, sid);
            if (home == null)
                return new XElement("UpgradeInfo", new XElement("ResultCode", UnknownSoftware),
                    new XElement("ResultDesc", "no editions are published for software '" + sid + "'")).ToString();

            string root = m_BaseUrl + "/ClientUpgrade/" + Uri.EscapeDataString(sid);
            string edition = EditionTypes.Official.ToString();
            Dictionary<int, string> scripts = Scripts(home);
            int scriptVersion = scripts.Count == 0 ? 0 : scripts.Keys.Max();
            Version installed;
            if (!Version.TryParse(Text(software, "Version"), out installed))
                installed = new Version();
            var clients = Versions(Folder(home, "Client")).Where(v => v.Key >= installed).Select(v => new XElement("MainClientAssembly",
                new XElement("ClientName", sid),
                new XElement("Version", v.Value),
                new XElement("ClientBaseUrl", root + "/Client/" + Uri.EscapeDataString(v.Value)),
                new XElement("ScriptVersion", scriptVersion),
                new XElement("Edition", edition),
                new XElement("UpgradeMode", UpgradeModes.NormalUpdate.ToString()),
                new XElement("UpgradeContent", string.Empty),
                new XElement("ClientLogUrl", string.Empty)));
            var info = new XElement("UpgradeInfo",
                new XElement("ResultCode", Valid),
                new XElement("ResultDesc", string.Empty),
                new XElement("SoftwareId", sid),
                new XElement("SoftwareName", sid),
                new XElement("Edition", edition),
                new XElement("ScriptBaseUrl", root + "/ClientScript"),
                new XElement("MainClientAssemblies", clients));

            int supported;
            int.TryParse(Text(software, "SupportCodeTable"), out supported);
            string codes = Folder(home, "Code");
            var code = Parsed<int>(SubFolders(codes), Number).LastOrDefault(c => c.Key > supported);
            if (code.Value != null)
                info.Add(CodeInfo(Path.Combine(codes, code.Value), root + "/Code/" + Uri.EscapeDataString(code.Value), code.Key, scriptVersion));

            var tools = new XElement("RequestTools");
            foreach (XElement tool in software.Elements("RequestTools").Elements("Tool"))
            {
                string id = Text(tool, "ToolId");
                Version requested;
                if (!Version.TryParse(Text(tool, "Version"), out requested))
                    requested = new Version();
                var newest = Versions(Folder(Folder(home, "Tools"), id)).LastOrDefault();
                if (newest.Value == null || newest.Key <= requested)
                    continue;
                tools.Add(new XElement("Tool",
                    new XElement("ToolId", id),
                    new XElement("ToolName", id),
                    new XElement("Version", newest.Value),
                    new XElement("ToolBaseUrl", root + "/Tools/" + Uri.EscapeDataString(id) + "/" + Uri.EscapeDataString(newest.Value)),
                    new XElement("ScriptVersion", scriptVersion),
                    new XElement("Edition", edition),
                    new XElement("UpgradeContent", string.Empty),
                    new XElement("ClientFileRelationDir", id + "\\")));
            }
            info.Add(tools);
            return info.ToString();
        }

        private static XElement CodeInfo(string dir, string baseUrl, int version, int scriptVersion)
        {
            var tables = new XElement("CodeTables");
            foreach (XElement table in Tables(dir))
            {
                string name = Text(table, "TableName");
                List<string> files = DataFiles(dir, name);
                tables.Add(new XElement("CodeTable",
                    new XElement("Name", name),
                    new XElement("Caption", Text(table, "TableCaption").Length > 0 ? Text(table, "TableCaption") : name),
                    new XElement("CodeVersion", version),
                    new XElement("ModifyDate", files.Count == 0 ? string.Empty : files.Max(f => File.GetLastWriteTime(f)).ToString("yyyy-MM-dd")),
                    new XElement("SeqId", tables.Elements().Count() + 1),
                    new XElement("DataFiles", files.Select((f, i) =>
                    {
                        byte[] data = File.ReadAllBytes(f);
                        return new XElement("DataFile",
                            new XElement("FileName", Path.GetFileName(f)),
                            new XElement("FileSize", data.Length),
                            new XElement("FileMD5", Center.Md5(data)),
                            new XElement("FileIndex", i),
                            new XElement("RelationUrl", Path.GetFileName(f)));
                    }))));
            }
            return new XElement("CodeInfo",
                new XElement("CodeVersion", version),
                new XElement("ScriptVersion", scriptVersion),
                new XElement("Version", string.Empty),
                new XElement("AreaCode", string.Empty),
                new XElement("OrgCode", string.Empty),
                new XElement("BaseUrl", baseUrl),
                new XElement("CodeMappingUrl", baseUrl + "/" + MappingFileName),
                tables);
        }

        #endregion

        #region the files

        /// <summary>The bytes to send for a GET, or null (404).</summary>
        private byte[] Download(string path)
        {
            string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
            if (parts.Length < 4 || parts[0] != "ClientUpgrade" || !parts.All(IsName))
                return null;
            string home = Folder(m_Editions, parts[1]);
            switch (parts[2])
            {
                case "Client":
                    return EditionFile(Folder(Folder(home, "Client"), parts[3]), parts.Skip(4).ToArray(), parts[1], string.Empty, parts[3]);
                case "Tools":
                    return parts.Length < 5 ? null
                        : EditionFile(Folder(Folder(Folder(home, "Tools"), parts[3]), parts[4]), parts.Skip(5).ToArray(), parts[3], parts[3] + "\\", parts[4]);
                case "ClientScript":
                    return parts.Length == 5 && parts[3] == "C" ? ScriptPackage(home, parts[4]) : null;
                case "Code":
                    return parts.Length == 5 ? CodeFile(Folder(Folder(home, "Code"), parts[3]), parts[4]) : null;
                default:
                    return null;
            }
        }

        /// <summary>A file of an edition folder, or the policy file listing them, compressed.</summary>
        private byte[] EditionFile(string dir, string[] rest, string assemblyName, string relationDir, string version)
        {
            if (dir == null || rest.Length == 0)
                return null;
            if (rest.Length == 1 && rest[0] == PolicyFileName)
                return m_Compressor.Compress(Serializer.SerializeObjectToXml(Policy(dir, assemblyName, relationDir, version)));
            string file = Path.Combine(dir, Path.Combine(rest));
            return File.Exists(file) ? m_Compressor.Compress(File.ReadAllBytes(file)) : null;
        }

        private static MAssembleInfo Policy(string dir, string assemblyName, string relationDir, string version)
        {
            var info = new MAssembleInfo { AssemblyName = assemblyName, AssemblyVersion = version, RelationDir = relationDir, Items = new List<MAssembleFile>() };
            foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                string relationPath = Path.GetDirectoryName(file).Substring(dir.Length).Replace(Path.DirectorySeparatorChar, '\\');
                // a Client.xml at the top could not be fetched: its URL is the policy file's
                if (relationPath.Length == 0 && Path.GetFileName(file) == PolicyFileName)
                    continue;
                string fileVersion = FileVersionInfo.GetVersionInfo(file).FileVersion;
                Version parsed;
                bool isAssembly = Version.TryParse(fileVersion, out parsed);
                info.Items.Add(new MAssembleFile
                {
                    FileName = Path.GetFileName(file),
                    RelationPath = relationPath,
                    FileMd5 = Center.Md5(File.ReadAllBytes(file)),
                    Version = isAssembly ? fileVersion : string.Empty,
                    IsAssemblyFile = isAssembly
                });
            }
            return info;
        }

        /// <summary>C&lt;n&gt;.pkg: script n as an MScriptInfo, compressed.</summary>
        private byte[] ScriptPackage(string home, string name)
        {
            int number;
            string sql;
            if (home == null || !name.StartsWith("C") || !name.EndsWith(".pkg") || !Number(name.Substring(1, name.Length - 5), out number)
                || name != "C" + number + ".pkg" || !Scripts(home).TryGetValue(number, out sql))
                return null;
            var script = new MScriptInfo { ScriptVersion = number.ToString(), ScriptBody = File.ReadAllText(sql, Encoding.UTF8) };
            return m_Compressor.Compress(Serializer.SerializeObject(script));
        }

        /// <summary>Mapping.xml compressed, or a table's data file as it is.</summary>
        private byte[] CodeFile(string dir, string name)
        {
            if (dir == null)
                return null;
            string file = Path.Combine(dir, name);
            if (name == MappingFileName)
                return File.Exists(file) ? m_Compressor.Compress(File.ReadAllBytes(file)) : null;
            return Tables(dir).Any(t => DataFiles(dir, Text(t, "TableName")).Contains(file)) ? File.ReadAllBytes(file) : null;
        }

        #endregion
    }
}
