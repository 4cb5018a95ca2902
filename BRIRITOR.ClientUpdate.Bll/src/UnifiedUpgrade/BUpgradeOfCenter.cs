/*
 * Serves upgrade data to remote clients and wraps each answer in an MUnifiedFileInfo that holds a
 * result code and either an error text or file bytes. Every public request first looks up the
 * app's MAppConfig in BConfigInfo.AppCollection by AppType. GetUpgradeInfo reads the main policy
 * file and writes an XML summary of the main client and the requested tools; GetPolicyFile and
 * GetAssemblyFile return raw file bytes. Paths built from request values are checked by
 * IsUnderDirectory before they are read. A missing main policy file starts a background sync,
 * guarded by the shared BConfigInfo.IsUnifiedSync flag.
 */
using BRIRITOR.ClientUpdate.Bll.Model;
using BRIRITOR.ClientUpdate.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Xml;

namespace BRIRITOR.ClientUpdate.Bll.UnifiedUpgrade
{
    /// <summary>
    /// Deriving from MarshalByRefObject means calls made through a remoting proxy run here on the
    /// server and return their MUnifiedFileInfo to the caller.
    /// </summary>
    public class BUpgradeOfCenter : MarshalByRefObject, IUnifiedUpgrade
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MUnifiedFileInfo GetUpgradeInfo(MUnifiedParams myParam)
        {
            MUnifiedFileInfo myUploadInfo = new MUnifiedFileInfo();

            MAppConfig myConfig = null;
            // An unknown AppType produces a failure result that names it, rather than an
            // exception.
            bool hasConfig = BConfigInfo.AppCollection.TryGetValue(myParam.AppType, out myConfig);
            if (!hasConfig)
            {
                myUploadInfo.ResultCode = RJSpecialString.FAIL_RESULT;

                myUploadInfo.ErrorInfo = string.Format(Properties.Resources.H_032, myParam.AppType);
                return myUploadInfo;
            }

            // The name is built by plain concatenation, so AssemblyPolicyDir must end with a
            // directory separator.
            string fileName = myConfig.AssemblyPolicyDir + RJSpecialString.UPDATE_XML_FILE;
            if (!File.Exists(fileName))
            {
                // The sync runs on a background thread while this request fails at once; a later
                // request can succeed once the file exists. No thread is started while the flag
                // shows a sync in progress.
                if (!BConfigInfo.IsUnifiedSync)
                {
                    Thread thread = new Thread(new ThreadStart(SyncUnifiedUpgradeFile));
                    thread.IsBackground = true;
                    thread.Start();
                }

                myUploadInfo.ResultCode = RJSpecialString.FAIL_RESULT;

                myUploadInfo.ErrorInfo = Properties.Resources.H_035;
                return myUploadInfo;
            }

            try
            {
                // Read or parse errors here, and in the tool policies read while writing, fall
                // into the catch below and become a failure result carrying the exception message.
                MAssembleInfo myPolicy = ReadPolicyFile(fileName);

                byte[] fileBodys = null;
                using (MemoryStream stream = new MemoryStream())
                {
                    // UTF8Encoding(false) writes no byte order mark, so the client's UTF-8
                    // decoding yields text that starts at the XML declaration.
                    using (XmlTextWriter writer = new XmlTextWriter(stream, new UTF8Encoding(false)))
                    {
                        writer.Namespaces = true;
                        writer.Formatting = Formatting.Indented;

                        writer.WriteStartDocument();
                        writer.WriteStartElement("UpgradeInfo");

                        // Sections are written under the UpgradeInfo root in this order. The main
                        // client section is left out for ExtendTools requests, and the tool
                        // section is left out when no tools are requested.
                        CreateResponseInfo(writer, myConfig);

                        CreateMainClientInfo(writer, myConfig, myParam, myPolicy);

                        CreateToolInfo(writer, myConfig, myParam);

                        writer.WriteEndElement();
                        writer.WriteEndDocument();

                        writer.Flush();
                        writer.Close();
                    }

                    // ToArray still works after the writer has closed the underlying stream,
                    // because a closed MemoryStream keeps its buffer.
                    fileBodys = stream.ToArray();
                    stream.Close();
                }

                myUploadInfo.ResultCode = RJSpecialString.SUCCESS_RESULT;
                myUploadInfo.FileBody = fileBodys;
            }
            catch (Exception ex)
            {
                myUploadInfo.ResultCode = RJSpecialString.FAIL_RESULT;
                myUploadInfo.ErrorInfo = ex.Message;
            }

            return myUploadInfo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MUnifiedFileInfo GetPolicyFile(MUnifiedParams myParam)
        {
            MUnifiedFileInfo myUploadInfo = new MUnifiedFileInfo();
            try
            {
                MAppConfig myConfig = null;
                bool HasConfig = BConfigInfo.AppCollection.TryGetValue(myParam.AppType, out myConfig);
                if (!HasConfig)
                {
                    myUploadInfo.ResultCode = RJSpecialString.FAIL_RESULT;

                    myUploadInfo.ErrorInfo = string.Format(Properties.Resources.H_032, myParam.AppType);
                }
                else
                {
                    string myFileName = null;
                    // ExtendTools requests get the tool's own policy, named from AssemblyId; every
                    // other mode gets the main policy file.
                    if (myParam.StartMode == StartModes.ExtendTools)
                        myFileName = myConfig.ToolPolicyDir + myParam.AssemblyId + RJSpecialString.CONFIG_FILE_NAME;
                    else
                        myFileName = myConfig.AssemblyPolicyDir + RJSpecialString.UPDATE_XML_FILE;

                    // The check is made against the same directory the name was built from. An
                    // AssemblyId such as "..\other" that resolves outside ToolPolicyDir is refused
                    // like a missing file.
                    bool isInside = myParam.StartMode == StartModes.ExtendTools
                        ? IsUnderDirectory(myConfig.ToolPolicyDir, myFileName)
                        : IsUnderDirectory(myConfig.AssemblyPolicyDir, myFileName);

                    if (!isInside || !File.Exists(myFileName))
                    {
                        myUploadInfo.ResultCode = RJSpecialString.FAIL_RESULT;

                        myUploadInfo.ErrorInfo = Properties.Resources.H_026;
                    }
                    else
                    {
                        myUploadInfo.ResultCode = RJSpecialString.SUCCESS_RESULT;
                        myUploadInfo.FileBody = File.ReadAllBytes(myFileName);
                    }
                }
            }
            catch (Exception ex)
            {
                myUploadInfo.ResultCode = RJSpecialString.FAIL_RESULT;

                myUploadInfo.ErrorInfo = ex.Message;
            }

            return myUploadInfo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MUnifiedFileInfo GetAssemblyFile(MUnifiedParams myParam)
        {
            MUnifiedFileInfo myUploadInfo = new MUnifiedFileInfo();
            try
            {
                MAppConfig myConfig = null;
                bool HasConfig = BConfigInfo.AppCollection.TryGetValue(myParam.AppType, out myConfig);
                if (!HasConfig)
                {
                    myUploadInfo.ResultCode = RJSpecialString.FAIL_RESULT;

                    myUploadInfo.ErrorInfo = string.Format(Properties.Resources.H_032, myParam.AppType);
                }
                else
                {
                    // For example, root "C:\Client\", AssemblyRootPath "Main" and RelationPath
                    // "bin\a.dll" give "C:\Client\Main\bin\a.dll"; the root must end with a
                    // separator.
                    string fileName = string.Format(@"{0}{1}\{2}", myConfig.BizClientRoot, myParam.AssemblyRootPath, myParam.RelationPath);
                    // A path that resolves outside BizClientRoot gets the same failure as a
                    // missing file, with the built path in the message.
                    if (!IsUnderDirectory(myConfig.BizClientRoot, fileName) || !File.Exists(fileName))
                    {
                        myUploadInfo.ResultCode = RJSpecialString.FAIL_RESULT;

                        myUploadInfo.ErrorInfo = string.Format(Properties.Resources.H_027, fileName);
                    }
                    else
                    {
                        myUploadInfo.ResultCode = RJSpecialString.SUCCESS_RESULT;
                        myUploadInfo.FileBody = File.ReadAllBytes(fileName);
                    }
                }
            }
            catch (Exception ex)
            {
                myUploadInfo.ResultCode = RJSpecialString.FAIL_RESULT;

                myUploadInfo.ErrorInfo = ex.Message;
            }

            return myUploadInfo;
        }

        #region Private Method

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateResponseInfo(XmlTextWriter myWriter, MAppConfig myConfig)
        {
            // The embedded ResultCode is always success and ResultDesc is always empty, since
            // failures travel in MUnifiedFileInfo instead of this XML.
            myWriter.WriteElementString("ResultCode", RJSpecialString.SUCCESS_RESULT);
            myWriter.WriteElementString("ResultDesc", RJSpecialString.EMPTY_STRING);
            myWriter.WriteElementString("SoftwareId", myConfig.BizSoftware.SoftwareId);
            myWriter.WriteElementString("SoftwareName", myConfig.AppTitle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateMainClientInfo(XmlTextWriter myWriter, MAppConfig myConfig, MUnifiedParams myParam, MAssembleInfo myPolicy)
        {
            // Tool-only requests carry no main client section.
            if (myParam.StartMode == StartModes.ExtendTools)
                return;

            myWriter.WriteStartElement("MainClientAssemblies"); //<MainClientAssemblies></MainClientAssemblies>
            myWriter.WriteStartElement("MainClientAssembly");   //<MainClientAssemblies><MainClientAssembly></MainClientAssembly></MainClientAssemblies>

            myWriter.WriteElementString("ClientName", myPolicy.AssemblyName);
            myWriter.WriteElementString("Version", myPolicy.AssemblyVersion);
            myWriter.WriteElementString("ScriptVersion", myPolicy.ScriptVersion);
            // Edition and UpdgradeMode are written through ToString, so the reader must parse
            // those same texts.
            myWriter.WriteElementString("Edition", myPolicy.Edition.ToString());
            myWriter.WriteElementString("UpgradeMode", myPolicy.UpdgradeMode.ToString());
            myWriter.WriteElementString("UpgradeContent", myPolicy.UpgradeContent);
            myWriter.WriteElementString("ClientLogUrl", myPolicy.AssemblyLogUrl);

            myWriter.WriteEndElement();     //</MainClientAssembly>
            myWriter.WriteEndElement();     //</MainClientAssemblies>
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateToolInfo(XmlTextWriter myWriter, MAppConfig myConfig, MUnifiedParams myParam)
        {
            // A null or empty tool list leaves out the RequestTools element entirely.
            if (myParam.ToolCollection == null || myParam.ToolCollection.Count == 0)
                return;

            myWriter.WriteStartElement("RequestTools");  //<RequestTools></RequestTools>

            foreach (string myTool in myParam.ToolCollection)
            {
                string fileName = myConfig.ToolPolicyDir + myTool + RJSpecialString.CONFIG_FILE_NAME;

                // Tools whose policy file is missing or lies outside ToolPolicyDir are skipped
                // silently. RequestTools can therefore end up empty while the response still
                // reports success.
                if (!IsUnderDirectory(myConfig.ToolPolicyDir, fileName) || !File.Exists(fileName)) continue;

                // A malformed tool policy throws here and fails the whole GetUpgradeInfo response,
                // not just this tool.
                MAssembleInfo myPolicy = ReadPolicyFile(fileName);

                //<Tool>
                myWriter.WriteStartElement("Tool");

                myWriter.WriteElementString("ToolId", myTool);
                myWriter.WriteElementString("ToolName", myPolicy.AssemblyName);
                myWriter.WriteElementString("Version", myPolicy.AssemblyVersion);
                myWriter.WriteElementString("ScriptVersion", myPolicy.ScriptVersion);
                myWriter.WriteElementString("Edition", myPolicy.Edition.ToString());
                myWriter.WriteElementString("UpgradeContent", myPolicy.UpgradeContent);
                myWriter.WriteElementString("ClientFileRelationDir", myPolicy.RelationDir);

                myWriter.WriteEndElement(); //</Tool>
            }

            myWriter.WriteEndElement();     //</RequestTools>
        }

        private static bool IsUnderDirectory(string baseDir, string fileName)
        {
            // An empty base directory means the process's current directory.
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            // The trailing separator stops a sibling folder with a longer name from matching. For
            // example, root "C:\Tools\" rejects "C:\ToolsOld\a.xml", which a bare "C:\Tools"
            // prefix would accept.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;

            // GetFullPath resolves ".." segments before the comparison, which ignores case.
            string fullName = Path.GetFullPath(fileName);
            return fullName.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads a policy file (Client.xml, an MAssembleInfo as XML).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private MAssembleInfo ReadPolicyFile(string fileName)
        {
            // Deserialization errors are not caught here; they reach GetUpgradeInfo's catch and
            // become a failure result.
            return BRIRITOR.Common.IO.Serializer.DeserializeObjectFromXml<MAssembleInfo>(File.ReadAllBytes(fileName));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SyncUnifiedUpgradeFile()
        {
            // The flag is set at the start and cleared in finally, so a failed sync does not stop
            // later requests from starting another.
            BConfigInfo.IsUnifiedSync = true;
            try
            {
                BUpgradeManage myUpgrade = new BUpgradeManage();
                myUpgrade.SyncUnifiedUpgradeFile();
            }
            finally
            {
                BConfigInfo.IsUnifiedSync = false;
            }
        }

        #endregion

        #region Clinet Call Stop Server

        /// <summary>
        /// Always returns a failure carrying H_033; both arguments are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MUnifiedFileInfo GetUpgradeInfo(bool isFull, List<string> toolIds = null)
        {
            MUnifiedFileInfo myUploadInfo = new MUnifiedFileInfo();

            myUploadInfo.ResultCode = RJSpecialString.FAIL_RESULT;

            myUploadInfo.ErrorInfo = Properties.Resources.H_033;
            return myUploadInfo;
        }

        #endregion
    }
}
