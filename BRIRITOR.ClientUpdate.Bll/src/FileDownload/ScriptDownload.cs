/*
 * Fetches numbered script packages over HTTP and turns them into MScriptInfo objects kept in one
 * shared list, which GetScriptModel then searches by version. SetDownloadBaseUrl must be called
 * before Download, because Download builds each link from the stored base URL. During Download,
 * the validation handler deserializes each fetched file, rejects it if that fails, and adds it to
 * the list if it succeeds. Import fills the same list from package files already on disk,
 * decompressing them first.
 */
using System.IO;
using System.Collections.Generic;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Common.IO;
using BRIRITOR.Common.Compress;
using BRIRITOR.ClientUpdate.Bll.Model;
using BRIRITOR.NetLibrary;
using BRIRITOR.ClientUpdate.Bll.Properties;

namespace BRIRITOR.ClientUpdate.Bll.FileDownload
{
    /// <summary>
    /// 脚本文件下载
    /// </summary>
    internal class ScriptDownload
    {
        private MAppConfig m_AppConfig;
        private string m_BaseUrl;
        /// <summary>
        /// Filled by both the validation handler and Import, so calling both for the same version
        /// adds that version twice.
        /// </summary>
        private List<MScriptInfo> m_ScriptPackageList;
        private ICompressor m_Compressor;

        public ScriptDownload(MAppConfig appConfig)
        {
            m_AppConfig = appConfig;
            m_ScriptPackageList = new List<MScriptInfo>();
            // The compressor is used only by Import.
            m_Compressor = CompressorFactory.GetCompressor(CompressorType.SharpZip);
        }

        /// <summary>
        /// 设置下载链接的基准http地址
        /// </summary>
        /// <param name="baseUrl"></param>
        public void SetDownloadBaseUrl(string baseUrl)
        {
            // On rejection the previously stored base URL stays unchanged.
            if (string.IsNullOrEmpty(baseUrl))
                throw new ClientUpdateException(ExceptionTypes.Argument, $@"Http url is null or empty");
            m_BaseUrl = baseUrl;
        }

        /// <summary>
        /// 下载指定范围的版本文件
        /// </summary>
        public void Download(int startVersion, int endVersion)
        {
            // The range is inclusive: 3..5 fetches three packages, and equal bounds fetch exactly
            // one.
            if (startVersion < 0 || endVersion < startVersion)
                throw new ClientUpdateException(Resources.H_003, ExceptionTypes.BizDeal);

            if (!Directory.Exists(m_AppConfig.ScriptTempDir))
                Directory.CreateDirectory(m_AppConfig.ScriptTempDir);

            DownloadManager myManager = new DownloadManager(m_AppConfig, m_AppConfig.ScriptTempDir);
            // Each downloaded file passes through this handler, which decides IsPass and records
            // successfully parsed scripts.
            myManager.OnFileValidating += new FileValidateEventHandle(myManager_OnFileValidating);

            for (int myVersion = startVersion; myVersion <= endVersion; myVersion++)
            {
                // For version 7, the file name is C7.pkg and the link is the base URL followed by
                // \C\C7.pkg.
                string myFileName = string.Format($@"C{myVersion}.pkg");
                string myLink = m_BaseUrl + @"\C\" + myFileName;
                myManager.Download(myLink, myFileName, "", null);
            }
        }

        /// <summary>
        /// 导入指定范围的脚本信息
        /// </summary>
        public void Import(int startVersion, int endVersion)
        {
            for (int myVersion = startVersion; myVersion <= endVersion; myVersion++)
            {
                // Packages are read from BConfigInfo.PackageTempDir, not ScriptTempDir, and the
                // bounds are not checked here. A missing file throws, and versions already
                // imported stay in the list.
                string myPackagePath = string.Format(BConfigInfo.PackageTempDir + @"\C{0}.pkg", myVersion);
                if (!File.Exists(myPackagePath))
                    throw new ClientUpdateException(string.Format(Resources.H_410, myVersion), ExceptionTypes.BizDeal);

                byte[] myFileBytes = File.ReadAllBytes(myPackagePath);
                byte[] myBytes = m_Compressor.DeCompress(myFileBytes);
                MScriptInfo myScriptInfo = Serializer.DeserializeObject(myBytes, 0) as MScriptInfo;
                m_ScriptPackageList.Add(myScriptInfo);
            }
        }

        /// <summary>
        /// 获取指定版本脚本model
        /// </summary>
        public MScriptInfo GetScriptModel(int scriptVersion)
        {
            string myTargetVersion = scriptVersion.ToString();
            // The version is matched as text, so 12 is looked up as "12". If the list holds
            // duplicates, the first match wins.
            MScriptInfo myScriptInfo = m_ScriptPackageList.Find(myItem => myItem.ScriptVersion == myTargetVersion);
            if (myScriptInfo == null)
                throw new ClientUpdateException(string.Format(Resources.H_409, myTargetVersion), ExceptionTypes.BizDeal);
            return myScriptInfo;
        }

        private void myManager_OnFileValidating(FileEventArgs e)
        {
            // Here the raw bytes are deserialized without decompression. IsPass is true only when
            // the result is an MScriptInfo.
            byte[] myFileBytes = File.ReadAllBytes(e.FilePath);
            MScriptInfo myScriptInfo = Serializer.DeserializeObject(myFileBytes, 0) as MScriptInfo;
            if (myScriptInfo == null)
                e.IsPass = false;
            else e.IsPass = true;

            if (myScriptInfo != null)
                m_ScriptPackageList.Add(myScriptInfo);
        }

    }
}
