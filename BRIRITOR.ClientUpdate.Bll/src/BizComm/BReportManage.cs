/*
 * Builds the XML upgrade request that the client sends, and parses the XML upgrade response into
 * an MUpgradeInfo model. The three public request builders differ only in the IsRequestUpdate flag
 * and the tool list they hand to the private CreateUpgradeRequest, which writes UTF-8 without a
 * BOM into a byte array. GetUpgradeInfo loads the response, requires an UpgradeInfo root, and
 * ReadUpgradeInfo fills the model from child nodes through the ReadNodeValueOf helpers, which turn
 * a missing node into an empty string or zero. Once the main client list is read,
 * SetClientUpgradeEdition stores the highest-versioned client per edition on the model, and
 * EndInit runs last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BRIRITOR.ClientUpdate.Model;
using System.IO;
using System.Xml;
using BRIRITOR.ClientUpdate.Bll.Model;
using BRIRITOR.NetLibrary;
using BRIRITOR.ClientUpdate.Bll.Properties;
using System.Reflection;

namespace BRIRITOR.ClientUpdate.Bll.BizComm
{
    /// <summary>
    /// Holds no fields, so each call works only on its arguments, plus the static BConfigInfo
    /// settings read while parsing client assemblies.
    /// </summary>
    internal class BReportManage
    {
        /// <summary>
        /// 创建版本更新请求
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public byte[] CreateUpgradeRequest(StartModes requestMode, MAppConfig myConfig)
        {
            // Only StartModes.ToUpdate maps to "true"; every other start mode sends "false",
            // written verbatim into IsRequestUpdate.
            string requestModeString = requestMode == StartModes.ToUpdate ? "true" : "false";
            // Passes the config's own tool collection, so every configured tool is listed with its
            // AssemblyVersion.
            byte[] bResult=CreateUpgradeRequest(requestModeString, myConfig, myConfig.ToolCollection);
            return bResult;
        }

        /// <summary>
        /// 创建一个工具版本更新请求
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public byte[] CreateToolUpgradeRequest(string toolId, MAppConfig myConfig)
        {
            // A null or empty toolId is rejected before any XML is written.
            if (string.IsNullOrEmpty(toolId))
                throw new ClientUpdateException(ExceptionTypes.Argument, "toolId");

            List<MToolDefine> allTools = new List<MToolDefine>();
            MToolDefine tool = new MToolDefine();
            tool.ToolId = toolId;
            tool.AssemblyVersion = "1.0.0.0";
            allTools.Add(tool);
            byte[] bResult = CreateUpgradeRequest("false", myConfig, allTools);
            return bResult;
        }
    
        /// <summary>
        /// 创建软件更新请求
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public byte[] CreateSoftwareUpgradeRequest(MAppConfig myConfig)
        {
            // A null tool list still produces an empty RequestTools element, with IsRequestUpdate
            // set to "true".
            byte[] bResult = CreateUpgradeRequest("true", myConfig, null);
            return bResult;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MUpgradeInfo GetUpgradeInfo(string myResponse)
        {
            // An empty or null response yields null rather than an exception, so callers must
            // check for null; malformed XML still throws from LoadXml.
            if (string.IsNullOrEmpty(myResponse))
                return null;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(myResponse);
            // Relative to the document, this selects the document element only when it is named
            // UpgradeInfo.
            XmlNode nRoot = doc.SelectSingleNode("UpgradeInfo");
            if (nRoot == null)
                throw new ClientUpdateException(string.Format(Resources.H_009, "UpgradeInfo"), ExceptionTypes.BizDeal);
            MUpgradeInfo myInfo = ReadUpgradeInfo(nRoot);
            // EndInit is called only after every field, including the per-edition winners, has
            // been set.
            myInfo.EndInit();
            return myInfo;
        }


        /// <summary>
        /// 创建版本更新请求
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private byte[] CreateUpgradeRequest(string requestMode, MAppConfig myConfig,List<MToolDefine> myToolCollection)
        {
            // The stream is not in the using block; closing the writer closes it, but
            // MemoryStream.ToArray still works on a closed stream.
            MemoryStream stream = new MemoryStream();
            // Passing false suppresses the byte order mark, so the returned bytes begin directly
            // with the XML declaration.
            UTF8Encoding encoder = new UTF8Encoding(false); // 注意：不要使用BOM
            using (XmlTextWriter writer = new XmlTextWriter(stream, encoder))
            {
                writer.Namespaces = true;
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement("UpgradeRequest");

                // Software wraps all request data, including RequestTools, and is closed only
                // after the tool list.
                writer.WriteStartElement("Software");
                writer.WriteElementString("SoftwareId", myConfig.BizSoftware.SoftwareId);
                writer.WriteElementString("RegisterId", myConfig.BizSoftware.RegisterId);
                writer.WriteElementString("ClientId", myConfig.BizSoftware.ClientId);
                writer.WriteElementString("AreaCode", myConfig.BizSoftware.AreaCode);
                writer.WriteElementString("OrgCode", myConfig.BizSoftware.OrgCode);
                writer.WriteElementString("Version", myConfig.ClientVersion);                
                writer.WriteElementString("SupportCodeTable", myConfig.CodeVersion.ToString());               
                writer.WriteElementString("IsRequestUpdate", requestMode);               

                // RequestTools is always written, even when empty, so the server always sees the
                // element.
                writer.WriteStartElement("RequestTools");
                if (myToolCollection != null)
                {
                    foreach (MToolDefine tool in myToolCollection)
                    {
                        writer.WriteStartElement("Tool");
                        writer.WriteElementString("ToolId", tool.ToolId);
                        writer.WriteElementString("Version", tool.AssemblyVersion);
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();//RequestTools

                writer.WriteEndElement();//Software
                // The writer is flushed and closed when the using block ends, which is why ToArray
                // comes after the block; reading earlier could miss buffered output.
                writer.WriteEndElement();//UpgradeRequest
            }

            return stream.ToArray();
        }
             

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private MUpgradeInfo ReadUpgradeInfo(XmlNode myParent)
        {
            MUpgradeInfo myInfo = new MUpgradeInfo();
            // Missing response nodes become empty strings here rather than nulls.
            myInfo.ResultCode = ReadNodeValueOfString(myParent, "ResultCode");
            myInfo.ResultDesc = ReadNodeValueOfString(myParent, "ResultDesc");
            myInfo.ScriptBaseUrl = ReadNodeValueOfString(myParent, "ScriptBaseUrl");
            myInfo.SoftwareId = ReadNodeValueOfString(myParent, "SoftwareId");
            // When SoftwareId is absent, it is recovered from the script URL; see ReadSoftwareId
            // for an example.
            if (string.IsNullOrEmpty(myInfo.SoftwareId))
                myInfo.SoftwareId = ReadSoftwareId(myInfo.ScriptBaseUrl); 
            
            // SoftwareName must be read before the client list, because ReadClientAssemblyList
            // uses it as the default name for unnamed clients.
            myInfo.SoftwareName = ReadNodeValueOfString(myParent, "SoftwareName");
            myInfo.RequestEdition = ReadEditionType(myParent, "Edition");
            myInfo.CodeInfo = ReadCodeInfoList(myParent);
            myInfo.MainClients = ReadClientAssemblyList(myInfo, myParent);
            // Must follow MainClients, since it picks the newest client per edition from that
            // list.
            SetClientUpgradeEdition(myInfo.MainClients, myInfo);
            myInfo.Tools = ReadToolAssemblyList(myParent);
            return myInfo;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private EditionTypes ReadEditionType(XmlNode myParent, string nodeName)
        {
            try
            {
                // A missing node gives an empty string, which Enum.Parse rejects, landing in the
                // catch.
                string modeString = ReadNodeValueOfString(myParent, nodeName); 
                EditionTypes Mode = (EditionTypes)Enum.Parse(typeof(EditionTypes), modeString);
                return Mode;
            }
            catch
            {
                // Any parse failure yields the enum's zero value; Enum.Parse is case-sensitive
                // here and also accepts numeric strings such as "2".
                return default(EditionTypes);                
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private UpgradeModes ReadUpgradeMode(XmlNode myParent)
        {
            string modeString = ReadNodeValueOfString(myParent, "UpgradeMode");
            try
            {                
                UpgradeModes Mode = (UpgradeModes)Enum.Parse(typeof(UpgradeModes), modeString);
                return Mode;
            }
            catch
            {
                // A missing or unrecognised UpgradeMode falls back to Grep.
                return UpgradeModes.Grep;
            }    
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<MAssembleInfo> ReadToolAssemblyList(XmlNode myParent)
        {
            // SelectNodes returns an empty list when nothing matches, so a response without tools
            // gives an empty list rather than null.
            XmlNodeList nodes = myParent.SelectNodes("RequestTools/Tool");
            if (nodes == null)
                return null;

            List<MAssembleInfo> allModels = new List<MAssembleInfo>();
            foreach (XmlNode node in nodes)
            {
                MAssembleInfo item = ReadToolAssembly(node);
                allModels.Add(item);
            }
            return allModels;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private MAssembleInfo ReadToolAssembly(XmlNode myParent)
        {
            MAssembleInfo info = new MAssembleInfo();
            // Tools are always given Grep mode; the response's mode is not read for them.
            info.UpdgradeMode = UpgradeModes.Grep;
            info.AssemblyId = ReadNodeValueOfString(myParent, "ToolId");
            info.AssemblyName = ReadNodeValueOfString(myParent, "ToolName");
            info.AssemblyVersion = ReadNodeValueOfString(myParent, "Version");
            info.BaseUrl = ReadNodeValueOfString(myParent, "ToolBaseUrl") + "/";
            info.UpdatePackageUrl = ReadNodeValueOfString(myParent, "ToolPackageUrl") + "/";
            info.ScriptVersion = ReadNodeValueOfString(myParent, "ScriptVersion");                              
                
            string edition = ReadNodeValueOfString(myParent, "Edition");
            // Unlike ReadEditionType, this Enum.Parse is unguarded, so an unrecognised edition
            // text throws out of GetUpgradeInfo; an empty value leaves Edition at its default.
            if(!string.IsNullOrEmpty(edition))
                info.Edition = (EditionTypes)Enum.Parse(typeof(EditionTypes), edition); 

            info.UpgradeContent = ReadNodeValueOfString(myParent, "UpgradeContent");
            info.RelationDir = ReadNodeValueOfString(myParent,"ClientFileRelationDir");
            return info;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetClientUpgradeEdition(List<MAssembleInfo> myClientList, MUpgradeInfo myUpgradeModel)
        {
            // A null list leaves the Beta, Previewed and Official slots unchanged.
            if (myClientList == null)
                return;

            //取最新主程序
            foreach (MAssembleInfo item in myClientList)
            {
                // Items whose edition is none of the three cases are skipped; each matching item
                // competes with what the model already holds for that edition.
                switch (item.Edition)
                {
                    case EditionTypes.Beta:
                        myUpgradeModel.Beta = CompareAssembly(item, myUpgradeModel.Beta);
                            break;
                    case EditionTypes.Previewed:
                        myUpgradeModel.Previewed = CompareAssembly(item, myUpgradeModel.Previewed);
                        break;
                    case EditionTypes.Official:
                        myUpgradeModel.Official = CompareAssembly(item, myUpgradeModel.Official);
                        break;
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private MAssembleInfo CompareAssembly(MAssembleInfo firstModel,MAssembleInfo secondModel)
        {
            // The first client seen for an edition is taken as is, without parsing its version.
            if (secondModel == null)
                return firstModel;

            // The Version constructor throws on an empty or single-part string such as "1"; at
            // least major.minor is needed.
            Version firstVer = new Version(firstModel.AssemblyVersion);
            Version secondVer = new Version(secondModel.AssemblyVersion);
            if (firstVer > secondVer)
                return firstModel;
            else
                return secondModel;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<MAssembleInfo> ReadClientAssemblyList(MUpgradeInfo myInfo, XmlNode myParent)
        {
            XmlNodeList nodes = myParent.SelectNodes("MainClientAssemblies/MainClientAssembly");
            if (nodes == null)
                return null;

            List<MAssembleInfo> allModels = new List<MAssembleInfo>();
            foreach (XmlNode node in nodes)
            {
                MAssembleInfo item = ReadClientAssembly(node);
                // An empty ClientName falls back to the response's SoftwareName.
                if (string.IsNullOrEmpty(item.AssemblyName))
                    item.AssemblyName = myInfo.SoftwareName;
                item.UpdgradeMode = ReadUpgradeMode(node);
                // In enterprise edition, a client that is not the main client forces every entry
                // to Official and Grep, so all entries compete only for the Official slot.
                if (BConfigInfo.UnifiedSetting.EnterpriseEditon && !BConfigInfo.MainAppConfig.BizRunConfig.IsMainClient)
                {
                    item.Edition = EditionTypes.Official;
                    item.UpdgradeMode = UpgradeModes.Grep;
                }
                allModels.Add(item);
            }
            return allModels;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private MAssembleInfo ReadClientAssembly(XmlNode myParent)
        {
            MAssembleInfo info = new MAssembleInfo();
            info.AssemblyName = ReadNodeValueOfString(myParent, "ClientName");
            info.AssemblyVersion= ReadNodeValueOfString(myParent, "Version");
            info.BaseUrl = ReadNodeValueOfString(myParent, "ClientBaseUrl") + "/";
            info.UpdatePackageUrl = ReadNodeValueOfString(myParent, "ToolPackageUrl") + "/";
            info.ScriptVersion = ReadNodeValueOfString(myParent, "ScriptVersion");          
            // Uses the guarded ReadEditionType, so an unknown edition becomes the default instead
            // of throwing.
            info.Edition = ReadEditionType(myParent, "Edition");
            info.UpgradeContent = ReadNodeValueOfString(myParent, "UpgradeContent");
            // No trailing slash is appended here, unlike the base and package URLs.
            info.AssemblyLogUrl = ReadNodeValueOfString(myParent, "ClientLogUrl");
            return info;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private MCodeTableCollection ReadCodeInfoList(XmlNode myParent)
        {
            XmlNode node = myParent.SelectSingleNode("CodeInfo");
            // A missing CodeInfo, or one with no CodeTable entries, yields null rather than an
            // empty collection.
            if (node == null)
                return null;

            XmlNodeList nodes = node.SelectNodes("CodeTables/CodeTable");
            if (nodes == null || nodes.Count == 0)
                return null;

            MCodeTableCollection codes = new MCodeTableCollection();
            codes.BaseUrl = ReadNodeValueOfString(node, "BaseUrl");
            codes.CodeMappingUrl = ReadNodeValueOfString(node, "CodeMappingUrl");
            codes.CodeVersion = ReadNodeValueOfString(node, "CodeVersion");
            codes.ScriptVersion = ReadNodeValueOfString(node, "ScriptVersion");
            // The Version child is stored in AssemblyVesion.
            codes.AssemblyVesion = ReadNodeValueOfString(node, "Version");
            codes.AreaCode= ReadNodeValueOfString(node, "AreaCode");
            codes.OrgCode = ReadNodeValueOfString(node, "OrgCode");
            List<MCodeTable> Items = new List<MCodeTable>();
            foreach (XmlNode item in nodes)
            {
                MCodeTable data = ReadCodeTableInfo(item);
                if (data != null)
                    Items.Add(data);
            }
            // Sorts ascending by SeqId, and OrderBy keeps document order for ties; tables with
            // SeqIds 3, 0 and 1 come out as 0, 1, 3, and a missing SeqId reads as 0 and sorts
            // first.
            Items = Items.OrderBy(myItem => myItem.SeqId).ToList();
            codes.Items = Items;
            return codes;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private MCodeTable ReadCodeTableInfo(XmlNode myParent)
        {
            MCodeTable info = new MCodeTable();
            info.TableName = ReadNodeValueOfString(myParent, "Name");
            info.TableCaption = ReadNodeValueOfString(myParent, "Caption");
            info.Version = ReadNodeValueOfString(myParent, "CodeVersion");
            info.ModifyDate = ReadNodeValueOfString(myParent, "ModifyDate");
            // Goes through int.Parse, so non-numeric text throws out of the whole parse.
            info.SeqId = ReadNodeValueOfInt(myParent, "SeqId");

            XmlNodeList nodes = myParent.SelectNodes("DataFiles/DataFile");
            // When there are no DataFile nodes, Items becomes an empty list.
            if (nodes != null)
            {
                List<MCodeFile> allItems = new List<MCodeFile>();
                foreach (XmlNode item in nodes)
                {
                    MCodeFile data = ReadCodeFile(item);
                    if (data != null)
                        allItems.Add(data);
                }
                info.Items = allItems;
            }
            return info;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private MCodeFile ReadCodeFile(XmlNode myParent)
        {
            MCodeFile info = new MCodeFile();
            info.FileName = ReadNodeValueOfString(myParent, "FileName");
            // FileSize is kept as the raw string and is not parsed.
            info.FileSize= ReadNodeValueOfString(myParent, "FileSize");
            info.FileMd5 = ReadNodeValueOfString(myParent, "FileMD5");
            // A missing FileIndex reads as 0.
            info.FileIndex = ReadNodeValueOfInt(myParent, "FileIndex");
            info.RelationUrl = ReadNodeValueOfString(myParent, "RelationUrl");

            return info;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ReadNodeValueOfBool(XmlNode myParent, string nodeName)
        {
            XmlNode node = myParent.SelectSingleNode(nodeName);
            if (node == null)
                return false;

            // Only the exact lowercase "true" gives true; "True" or "1" give false, as does a
            // missing node.
            bool result = (node.InnerText.Equals("true")) ? true : false;
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int ReadNodeValueOfInt(XmlNode myParent, string nodeName)
        {
            XmlNode node = myParent.SelectSingleNode(nodeName);
            // Only a missing node yields 0; a present node with empty text, e.g. <SeqId/>, reaches
            // int.Parse and throws FormatException.
            if (node == null)
                return 0;
            int result = int.Parse(node.InnerText);
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string ReadNodeValueOfString(XmlNode myParent, string nodeName)
        {
            // The name is evaluated as a relative XPath, and the first matching child wins.
            XmlNode node = myParent.SelectSingleNode(nodeName);
            if (node == null)
                return string.Empty;

            // InnerText concatenates all descendant text, so nested markup is flattened into one
            // string.
            return node.InnerText;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string ReadSoftwareId(string myUrl)
        {
            if (string.IsNullOrEmpty(myUrl))
                return string.Empty;

            int end = myUrl.LastIndexOf("/ClientScript");
            int start = myUrl.LastIndexOf("/ClientUpgrade/");
            if (end < 0 || start < 0)
                return string.Empty;
            start += "/ClientUpgrade/".Length;
            // If "/ClientScript" occurs before the end of the "/ClientUpgrade/" marker, no ID can
            // be cut out and an empty string is returned.
            if (end < start)
                return string.Empty;
            string result = myUrl.Substring(start, end - start);
            return result;
        }
    }
}
