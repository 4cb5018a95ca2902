/*
 * Client side of the unified upgrade. Init connects to the control server named in
 * BConfigInfo.UnifiedSetting over .NET remoting TCP and keeps an IUnifiedUpgrade proxy that every
 * other method uses, so Init must run first. Each request turns a failed result into a
 * ClientUpdateException of type Comm. Otherwise it either decodes the returned text or writes the
 * bytes to a file under a temporary directory.
 */
using BRIRITOR.ClientUpdate.Bll.Model;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.NetLibrary;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Text;

namespace BRIRITOR.ClientUpdate.Bll.UnifiedUpgrade
{
    internal class BUpgradeOfClient
    {
        /// <summary>
        /// This field is null until Init succeeds, and every request dereferences it.
        /// </summary>
        private IUnifiedUpgrade m_UnifiedUpgrade;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
            string serverIp = BConfigInfo.UnifiedSetting.ControlIP;
            if (string.IsNullOrEmpty(serverIp))
                throw new ClientUpdateException(Properties.Resources.H_034, ExceptionTypes.Comm);

            string serverPort = BConfigInfo.UnifiedSetting.ControlPort.ToString();
            if (string.IsNullOrEmpty(serverPort) || serverPort == RJSpecialString.EMPTY_STRING)
                throw new ClientUpdateException(Properties.Resources.H_034, ExceptionTypes.Comm);

            string titleUrl = string.Format(@"tcp://{0}:{1}", serverIp, serverPort);
            // The channel is registered with the URL as its name, so a later Init for the same
            // server reuses it instead of registering that name twice, which would throw.
            IChannel myChanel = ChannelServices.GetChannel(titleUrl);
            if (myChanel == null)
            {
                TcpClientChannel channel = new TcpClientChannel(titleUrl, new BinaryClientFormatterSinkProvider());
                ChannelServices.RegisterChannel(channel, false);
            }

            // GetObject only builds a proxy, so an unreachable server shows up on the first
            // request, not here.
            m_UnifiedUpgrade = (IUnifiedUpgrade)Activator.GetObject(typeof(IUnifiedUpgrade), titleUrl);
            if (m_UnifiedUpgrade == null)
                throw new ClientUpdateException(Properties.Resources.H_022, ExceptionTypes.Comm);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUpgradeRequest(MUnifiedParams myParam)
        {
            MUnifiedFileInfo myUploadInfo = m_UnifiedUpgrade.GetUpgradeInfo(myParam);

            if (!myUploadInfo.IsSuccess)
                throw new ClientUpdateException(myUploadInfo.ErrorInfo, ExceptionTypes.Comm);

            // The server writes the XML without a byte order mark, so plain UTF-8 decoding gives
            // the document text.
            string strRequest = Encoding.UTF8.GetString(myUploadInfo.FileBody);
            return strRequest;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DownloadPolicyFile(MUnifiedParams myParam, string tempSaveDir)
        {
            MUnifiedFileInfo myUploadInfo = m_UnifiedUpgrade.GetPolicyFile(myParam);
            if (!myUploadInfo.IsSuccess)
                throw new ClientUpdateException(myUploadInfo.ErrorInfo, ExceptionTypes.Comm);

            if (!Directory.Exists(tempSaveDir))
                Directory.CreateDirectory(tempSaveDir);

            // The download is always saved under the main policy file name, whatever the start
            // mode, and an existing file is overwritten.
            string fileName = tempSaveDir + RJSpecialString.UPDATE_XML_FILE;
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                stream.Write(myUploadInfo.FileBody, 0, myUploadInfo.FileBody.Length);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DownloadFile(MUnifiedParams myParam, string tempSaveDir, MAssembleFile myFile)
        {
            MUnifiedFileInfo myUploadInfo = m_UnifiedUpgrade.GetAssemblyFile(myParam);
            if (!myUploadInfo.IsSuccess)
                throw new ClientUpdateException(myUploadInfo.ErrorInfo, ExceptionTypes.Comm);

            // The folder is created from myFile.RelationPath, but the file path comes from
            // myParam.RelationPath. The folder holding tempSaveDir + myParam.RelationPath must
            // therefore be the one created here or already exist.
            if (!Directory.Exists(tempSaveDir + myFile.RelationPath))
                Directory.CreateDirectory(tempSaveDir + myFile.RelationPath);

            string fileName = tempSaveDir + myParam.RelationPath;
            // FileMode.Create replaces any file already at that path with the downloaded bytes.
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                stream.Write(myUploadInfo.FileBody, 0, myUploadInfo.FileBody.Length);
            }
        }

    }
}
