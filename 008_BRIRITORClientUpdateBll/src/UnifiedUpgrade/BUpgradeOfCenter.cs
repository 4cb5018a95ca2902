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
    public class BUpgradeOfCenter : MarshalByRefObject, IUnifiedUpgrade
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MUnifiedFileInfo GetUpgradeInfo(MUnifiedParams myParam)
        {
            MUnifiedFileInfo myUploadInfo = new MUnifiedFileInfo();

            MAppConfig myConfig = null;
            bool hasConfig = BConfigInfo.AppCollection.TryGetValue(myParam.AppType, out myConfig);
            if (!hasConfig)
            {
                myUploadInfo.ResultCode = RJSpecialString.FAIL_RESULT;

                myUploadInfo.ErrorInfo = string.Format(Properties.Resources.H_032, myParam.AppType);
                return myUploadInfo;
            }

            string fileName = myConfig.AssemblyPolicyDir + RJSpecialString.UPDATE_XML_FILE;
            if (!File.Exists(fileName))
            {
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

            XmlDocument myDocument = new XmlDocument();
            myDocument.Load(fileName);

            XmlNode myNode = myDocument.SelectSingleNode("/Update/RJCLient");
            if (myNode == null) throw new ClientUpdateException(string.Format(Properties.Resources.H_009, "/Update/RJCLient"));

            try
            {
                byte[] fileBodys = null;
                using (MemoryStream stream = new MemoryStream())
                {
                    using (XmlTextWriter writer = new XmlTextWriter(stream, new UTF8Encoding(false)))
                    {
                        writer.Namespaces = true;
                        writer.Formatting = Formatting.Indented;

                        writer.WriteStartDocument();
                        writer.WriteStartElement("Update");

                        writer.WriteStartElement("Response");

                        CreateResponseInfo(writer, myConfig, myNode);

                        CreateMainClientInfo(writer, myConfig, myParam, myNode);

                        CreateToolInfo(writer, myConfig, myParam);

                        writer.WriteEndElement();

                        writer.WriteEndElement();
                        writer.WriteEndDocument();

                        writer.Flush();
                        writer.Close();
                    }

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
                    if (myParam.StartMode == StartModes.ExtendTools)
                        myFileName = myConfig.ToolPolicyDir + myParam.AssemblyId + RJSpecialString.CONFIG_FILE_NAME;
                    else
                        myFileName = myConfig.AssemblyPolicyDir + RJSpecialString.UPDATE_XML_FILE;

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
                    string fileName = string.Format(@"{0}{1}\{2}", myConfig.BizClientRoot, myParam.AssemblyRootPath, myParam.RelationPath);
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
        private void CreateResponseInfo(XmlTextWriter myWriter, MAppConfig myConfig, XmlNode myNode)
        {
            myWriter.WriteElementString("UpdateMode", RJSpecialString.SUCCESS_RESULT);
            myWriter.WriteElementString("ErrorInfo", RJSpecialString.EMPTY_STRING);
            myWriter.WriteElementString("Date", DateTime.Now.ToString());
            myWriter.WriteElementString("UpdateType", RJSpecialString.SUCCESS_RESULT);
            myWriter.WriteElementString("SoftwareId", myConfig.BizSoftware.SoftwareId);
            if (myNode == null)
                myWriter.WriteElementString("Title", myConfig.AppTitle);
            else
                myWriter.WriteElementString("Title", ReadNodeValueOfString(myNode, "Text"));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateMainClientInfo(XmlTextWriter myWriter, MAppConfig myConfig, MUnifiedParams myParam, XmlNode myNode)
        {
            if (myParam.StartMode == StartModes.ExtendTools)
                return;

            myWriter.WriteStartElement("RJCLient"); //<RJCLient></RJCLient>
            myWriter.WriteStartElement("Message");  //<RJCLient><Message></Message></RJCLient>

            myWriter.WriteElementString("Text", ReadNodeValueOfString(myNode, "Text"));
            myWriter.WriteElementString("Time", ReadNodeValueOfString(myNode, "Time"));
            myWriter.WriteElementString("Version", ReadNodeValueOfString(myNode, "Version"));
            myWriter.WriteElementString("AssemblyId", "Client");
            myWriter.WriteElementString("FileType", RJSpecialString.SUCCESS_RESULT);
            myWriter.WriteElementString("RelationPath", RJSpecialString.EMPTY_STRING);
            myWriter.WriteElementString("ScriptPath", ReadNodeValueOfString(myNode, "ScriptPath"));

            myWriter.WriteEndElement();     //</Message>
            myWriter.WriteEndElement();     //</RJCLient>
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateToolInfo(XmlTextWriter myWriter, MAppConfig myConfig, MUnifiedParams myParam)
        {
            if (myParam.ToolCollection == null || myParam.ToolCollection.Count == 0)
                return;

            myWriter.WriteStartElement("Tools");  //<Tools></Tools>

            foreach (string myTool in myParam.ToolCollection)
            {
                string fileName = myConfig.ToolPolicyDir + myTool + @"\Update.xml";

                if (!IsUnderDirectory(myConfig.ToolPolicyDir, fileName) || !File.Exists(fileName)) continue;

                XmlDocument myDocument = new XmlDocument();
                myDocument.Load(fileName);

                XmlNode myNode = myDocument.SelectSingleNode("/Update/RJCLient");
                if (myNode == null) throw new ClientUpdateException(string.Format(Properties.Resources.H_009, "/Update/RJCLient"));

                //<Message>
                myWriter.WriteStartElement("Message");

                myWriter.WriteElementString("Text", ReadNodeValueOfString(myNode, "Text"));
                myWriter.WriteElementString("Time", ReadNodeValueOfString(myNode, "Time"));
                myWriter.WriteElementString("Version", ReadNodeValueOfString(myNode, "Version"));
                myWriter.WriteElementString("AssemblyId", "Client");
                myWriter.WriteElementString("FileType", RJSpecialString.SUCCESS_RESULT);
                myWriter.WriteElementString("ScriptPath", ReadNodeValueOfString(myNode, "ScriptPath"));

                myWriter.WriteEndElement(); //</Message>
            }

            myWriter.WriteEndElement();     //</Tools>
        }

        private static bool IsUnderDirectory(string baseDir, string fileName)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;

            string fullName = Path.GetFullPath(fileName);
            return fullName.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ReadNodeValueOfString(XmlNode myParent, string nodeName)
        {
            XmlNode myNode = myParent.SelectSingleNode(nodeName);
            if (myNode == null)
                return string.Empty;
            else
                return myNode.InnerText;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SyncUnifiedUpgradeFile()
        {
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
