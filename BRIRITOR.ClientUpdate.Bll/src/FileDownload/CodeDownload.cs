/*
 * Fetches the code-table files into the configured code temp directory. It first downloads a
 * mapping file, then each table's files in ascending FileIndex order through one DownloadManager.
 * A fixed progress block of 10 is spread over the tables. An empty table collection adds the whole
 * block at once and downloads nothing.
 */
using System;
using System.Linq;
using System.IO;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Log;
using BRIRITOR.Common.IO;
using BRIRITOR.NetLibrary;

namespace BRIRITOR.ClientUpdate.Bll.FileDownload
{
    /// <summary>
    /// 代码下载
    /// </summary>
    internal class CodeDownload
    {
        private BUpgradeLogManage m_LogManager;

        private ClientUpdate.Bll.Model.MAppConfig m_AppConfig;

        /// <summary>
        /// Set only by Download when there are tables to fetch. Otherwise it keeps null or its
        /// previous value.
        /// </summary>
        public string MappingFilePath { get; private set; }

        /// <param name="logManager">如果是无界面时传入null,有界面时传入界面的日志集合对象</param>   
        public CodeDownload(BUpgradeLogManage logManager, ClientUpdate.Bll.Model.MAppConfig appConfig)
        {
            m_LogManager = logManager;
            m_AppConfig = appConfig;
        }

        /// <summary>
        /// 下载
        /// </summary>
        /// <param name="sender"></param>
        public void Download(MCodeTableCollection sender)
        {
            if (sender == null)
                throw new ClientUpdateException(ExceptionTypes.Argument, "未找到有效代码必须的参数");

            // With no tables the whole block of 10 is added at once, so the progress total is the
            // same either way.
            if (sender.Items == null || sender.Items.Count == 0)
            {
                m_LogManager.AddProgressValue(10, BlockTypes.Container);
                return;
            }

            // CodeTempDir is concatenated directly and must end with a separator.
            MappingFilePath = m_AppConfig.CodeTempDir + "Mapping.xml";

            #region 文件删除操作
            // The mapping file is downloaded without an MD5, so an existing non-empty copy would
            // be accepted as is. Deleting it forces a fresh download.
            if (File.Exists(MappingFilePath))
                File.Delete(MappingFilePath);
            #endregion

            //创建下载器
            DownloadManager downloader = new DownloadManager(m_AppConfig, m_AppConfig.CodeTempDir);

            downloader.Download(sender.CodeMappingUrl, "Mapping.xml");
            // E.g. 4 tables give 2.5 each, added after all of that table's files are fetched.
            float childTotalValue = 10f / sender.Items.Count;

            foreach (MCodeTable item in sender.Items)
            {
                ObjectComparer<MCodeFile> comparer = new ObjectComparer<MCodeFile>(
                    typeof(MCodeFile), "FileIndex", BRIRITOR.Common.IO.Direction.ASC
                    );
                // Sorts the caller's list in place, so files are downloaded, and left ordered, by
                // ascending FileIndex.
                item.Items.Sort(comparer);

                foreach (MCodeFile code in item.Items)
                {
                    string url = sender.BaseUrl + @"/";

                    // Substring test: RelationUrl "codes/a.xml" with FileName "a.xml" yields
                    // BaseUrl + "/codes/a.xml", while RelationUrl "codes" yields the same URL by
                    // appending the name.
                    if (code.RelationUrl.Contains(code.FileName))
                        url += code.RelationUrl;
                    else
                        url = url + code.RelationUrl + @"/" + code.FileName;

                    // The code object is passed as the tag, so DownloadManager renames the file
                    // instead of decompressing it. Every file is saved under its bare FileName
                    // directly in CodeTempDir.
                    downloader.Download(url, code.FileName, code.FileMd5, code);
                }

                m_LogManager.AddProgressValue(childTotalValue, BlockTypes.Container);
            }
        }
    }
}
