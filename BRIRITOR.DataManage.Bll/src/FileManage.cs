/*
 * Singleton that handles the backup files on disk. It writes exported table data as XML files into
 * a temporary backup directory, zips that directory into a uniquely named backup file, unpacks
 * backup files into a recovery temp directory, and lists and trims auto-backup files in the save
 * directory. In an export, WriteExportRecord writes one XML file per DataTable, then
 * CompressBackupData packs all of RunConfig.BackupTempDirectory and calls CreateBackupFileName
 * when no path is given. For recovery, UnCompressBackupFile or UnCompressBackupPackage deletes and
 * recreates RunConfig.RecoveryTempDirectory before extracting into it. ClearFile reads the limit
 * from BLocalParamsManage and deletes the oldest auto-backup files beyond it.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using System.Xml;

using BRIRITOR.NetLibrary.Center2;
using BRIRITOR.Common.Compress;
using BRIRITOR.Common;
using BRIRITOR.DataManage.Model;
using BRIRITOR.DataManage.IBiz;
using static BRIRITOR.CysaRel.FrameRunConfig;

namespace BRIRITOR.DataManage.Bll
{
    /// <summary>
    /// 文件管理器，把需要的内容拼接成一个 XML Dataset 形式的文件
    /// </summary>
    internal class FileManage
    {
        #region Fields
        /// <summary>
        /// 文件管理器
        /// </summary>
        private static FileManage s_Instance;
        /// <summary>
        /// 文件名格式化字符串，内容为：{0}{1}_{2:00}.xml
        /// </summary>
        public const string FILE_PATH = "{0}{1}_{2:00}.xml";

        /// <summary>
        /// 表结构文件名，内容为：{0}{1}_Schema.xml 
        /// </summary>
        public const string SCHEMA_FILE_PATH = "{0}{1}_Schema.xml";
        /// <summary>
        /// UTF-8 without a byte order mark, used for every XML file written.
        /// </summary>
        private Encoding m_FileEncoding;
        private ICompressor m_Compressor;

        /// <summary>
        /// 文件压缩密码
        /// </summary>
        private string m_FileCompressPw;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// 初始化类 型 Bll.FileManage
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private FileManage()
        {
            // The compressor gets this same password on every compress and decompress call, so
            // archives are written and read with one value.
            m_FileCompressPw = "";
            m_FileEncoding = new UTF8Encoding(false);
            m_Compressor = CompressorFactory.GetCompressor(CompressorType.SharpZip);
        }
        #endregion

        #region Properties

        /// <summary>
        /// 获得文件管理器
        /// </summary>
        public static FileManage Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Created on first access and reused for every later access.
                if (s_Instance == null) s_Instance = new FileManage();
                return s_Instance;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// 写入导出数据
        /// </summary>
        /// <param name="mySet"></param>
        /// <param name="myConfig"></param>
        /// <param name="myBizTable"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteExportRecord(DataSet mySet, MBizConfig myConfig, MBizTable myBizTable)
        {
            // 每个业务表的数据集，由多个记录表组成
            for (int i = 0; i < mySet.Tables.Count; i++)
            {
                // The file number starts at 1 and is padded to two digits, e.g. the third table
                // for alias Orders becomes <dir>Orders_03.xml; from 100 on, the number simply
                // widens. The directory is joined by plain concatenation, so it has to end with a
                // separator.
                string myFilePath = string.Format(FILE_PATH, myConfig.BackupTempDirectory, myBizTable.TableAliasName, i+1);
                XmlTextWriter myXmlWriter = new XmlTextWriter(myFilePath, m_FileEncoding);
                myXmlWriter.Formatting = Formatting.None;
                myXmlWriter.WriteStartDocument();
                string myTableName=mySet.Tables[i].TableName;
                // The table is renamed to the alias so the XML elements carry the alias, then
                // given its old name back, so the caller's DataSet keeps its original table names.
                mySet.Tables[i].TableName = myBizTable.TableAliasName;
                mySet.Tables[i].WriteXml(myXmlWriter);
                mySet.Tables[i].TableName = myTableName;
                myXmlWriter.WriteEndDocument();
                myXmlWriter.Close();
            }

        }


        /// <summary>
        /// 把备份数据压缩成 ZIP/.zip 为后缀的文件；
        /// </summary>
        /// <param name="myBackupType">备份类型</param>
        /// <param name="backupFilePath"> 备份文件名</param>
        /// <returns> 返回备份文件名</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string CompressBackupData(BackupTypes myBackupType, string backupFilePath)
        {
            // A null or empty path makes this method generate a new name.
            if (string.IsNullOrEmpty(backupFilePath)) backupFilePath = CreateBackupFileName(myBackupType);
            m_Compressor.FolderCompress(RunConfig.BackupTempDirectory,backupFilePath, m_FileCompressPw);
            return backupFilePath;
        }

        /// <summary>
        /// 创建备份文件名
        /// </summary>
        /// <param name="myBackupType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string CreateBackupFileName(BackupTypes myBackupType)
        {
            string fileType = ".zip";
            // Any other backup type keeps the .zip extension.
            if (myBackupType == BackupTypes.IncrementBackup) fileType = ".inc_zip";
            else if (myBackupType == BackupTypes.Recovery) fileType = ".rec_zip";

            string backupFilePath = string.Empty;
            int i = 1;
            // Tries sequence numbers 01 to 99 and stops at the first name not already on disk;
            // e.g. if {SaveDirectory}{prefix}_<yyyyMMddHHmmss>_01.zip exists, _02 is tried next.
            // DateTime.Now is read again on each pass. If all 99 names exist, the last one built,
            // ending in 99, is returned.
            while (i < 100)
            {
                // The account format uses the software account as prefix, otherwise
                // SoftwareDefine.AppType. SaveDirectory is joined by plain concatenation, so it
                // has to end with a separator.
                if (RunConfig.MainAppConfig.BackupNameFormat == NameFormats.Account)
                    backupFilePath = string.Format("{0}{1}_{2:yyyyMMddHHmmss}_{3:00}{4}", RunConfig.SaveDirectory, RunConfig.MainAppConfig.SoftwareAccount, DateTime.Now, i, fileType);
                else
                    backupFilePath = string.Format("{0}{1}_{2:yyyyMMddHHmmss}_{3:00}{4}", RunConfig.SaveDirectory, SoftwareDefine.AppType, DateTime.Now, i, fileType);
                
                if (!File.Exists(backupFilePath))
                {
                    break;
                }
                i++;
            }
            return backupFilePath;
        }


        /// <summary>
        /// 解压缩文件，到临时总目录
        /// </summary>
        /// <param name="filePath">经备份管理器加密压缩的备份文件</param>
        /// <returns>解压目录（解压缩目录）</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string UnCompressBackupFile(string filePath)
        {
            if (!File.Exists(filePath)) throw new DataManageException(ExceptionType.NotExists, EnumBizError.NeedRecoveryFileNotExists);
            // Any earlier recovery content is deleted recursively, so extraction starts in an
            // empty directory.
            if (Directory.Exists(RunConfig.RecoveryTempDirectory)) Directory.Delete(RunConfig.RecoveryTempDirectory, true);
            Directory.CreateDirectory(RunConfig.RecoveryTempDirectory);
            m_Compressor.FolderDeCompress(filePath, RunConfig.RecoveryTempDirectory, m_FileCompressPw);
            return RunConfig.RecoveryTempDirectory;
        }

        /// <summary>
        /// 直接解压缩备份文件包
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string UnCompressBackupPackage(string filePath)
        {
            // Prepares the directory the same way as UnCompressBackupFile, but passes only the
            // SR.BakPackageSubType entry to the compressor. The returned path is that entry under
            // the recovery directory, joined by plain concatenation.
            if (!File.Exists(filePath)) throw new DataManageException(ExceptionType.NotExists, EnumBizError.NeedRecoveryFileNotExists);
            if (Directory.Exists(RunConfig.RecoveryTempDirectory)) Directory.Delete(RunConfig.RecoveryTempDirectory, true);
            Directory.CreateDirectory(RunConfig.RecoveryTempDirectory);
            
            // 先解压缩当前文件夹
            m_Compressor.FileDeCompress(filePath, RunConfig.RecoveryTempDirectory, m_FileCompressPw, new string[] {SR.BakPackageSubType});
          
            // 返回解压缩的子文件夹路径
            return RunConfig.RecoveryTempDirectory + SR.BakPackageSubType;
        }

        /// <summary>
        /// 获得自动备份的文件列表，按时间倒序排列
        /// </summary>
        /// <param name="isOnlyAutoFile">是否仅自动备份的文件</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] GetAutoBackupFiles(bool isOnlyAutoFile)
        {
            string fileType = "";
            // The search pattern is the software account or MainAppConfig.AppType, then an
            // underscore, then any text ending in .zip.
            if (RunConfig.MainAppConfig.BackupNameFormat == NameFormats.Account)
                fileType = string.Format("{0}_*.zip", RunConfig.MainAppConfig.SoftwareAccount);
            else
                fileType = string.Format("{0}_*.zip", RunConfig.MainAppConfig.AppType);
            
            string[] files = Directory.GetFiles(RunConfig.SaveDirectory, fileType);
            if (files != null)
            {
                // With isOnlyAutoFile set, only names ending in SR.BackupFileAutoType are kept;
                // otherwise names ending in SR.BackupFileType are kept as well.
                if (isOnlyAutoFile)
                    files = files.Where(myItem => myItem.EndsWith(SR.BackupFileAutoType)).ToArray();
                else
                    files = files.Where(myItem => myItem.EndsWith(SR.BackupFileAutoType) || myItem.EndsWith(SR.BackupFileType)).ToArray();

                // Descending order on the full path puts the newest first, because the names share
                // a directory and prefix and carry the time as yyyyMMddHHmmss.
                files = files.OrderByDescending(myItem => myItem).ToArray();
            }
            return files;
        }


        /// <summary>
        /// 把超出数量限制的自动备份文件删除掉。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearFile()
        {
            string[] files = GetAutoBackupFiles(true);
            if (files == null) return;

            BLocalParamsManage paramsManage = new BLocalParamsManage();
            int myCount = paramsManage.GetAutoBackupCount();
            // Files from index myCount on are deleted, so the newest myCount remain; e.g. with a
            // count of 3 and five files, files[3] and files[4] are removed. A count of zero
            // deletes every auto-backup file.
            for (int i = myCount; i < files.Length; i++) File.Delete(files[i]);
        }

        #endregion Methods

    }
}
