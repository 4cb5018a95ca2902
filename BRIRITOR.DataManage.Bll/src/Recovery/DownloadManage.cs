/*
 * Lists the backup packages stored on a remote storage service for the configured software account
 * and app type, and resolves a download path for one chosen package. GetBackupFileList builds a
 * paged query, sends it through the file messager and maps each returned storage record into an
 * MBackupFile. DownloadBackupFile returns nothing and writes the resolved path into the passed
 * item's FilePath, so callers read the result from that item afterwards.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.DataManage.Model;
using BRIRITOR.DataManage.Bll.Properties;
using static BRIRITOR.CysaRel.FrameRunConfig;
using BRIRITOR.Common;
using BRIRITOR.NetLibrary.Center2.Model.Storage;
using BRIRITOR.NetLibrary.Center2.Model.File;

namespace BRIRITOR.DataManage.Bll.Recovery
{
    /// <summary>
    /// 下载管理
    /// </summary>
    class DownloadManage : BCommAbstract
    {
        /// <summary>
        /// 获取备份文件列表
        /// </summary>
        /// <param name="pageIndex">页码</param>
        /// <param name="includeAuto">是否包含自动备份</param>
        public MBackupFileCollection GetBackupFileList(int pageIndex, bool includeAuto)
        {
            var request = this.CreateQueryParam(pageIndex, includeAuto);
            var messager = this.CreateFileMessager();
            var response = messager.StorageFileQuery(request);
            var result = this.SwitchToBackupFileList(response);
            return result;
        }

        /// <summary>
        /// 下载数据包
        /// </summary>
        public void DownloadBackupFile(MBackupFile myItem)
        {
            var request = this.CreateDonwloadParam(myItem);
            var messager = this.CreateFileMessager();
            var result = messager.StorageFileDownload(request);
            // Three failure cases raise different exceptions: no reply at all (system), a reply
            // that reports an exception (program, carrying the service's own description) and a
            // reply with no detail items (system).
            if (result == null)
                throw new DataManageException(Resources.L_218, ExceptionType.System);
            if (result.IsExcetion)
                throw new DataManageException(result.ExecptionDesc, ExceptionType.Program);
            if (result.Detail == null || result.Detail.Items == null || result.Detail.Items.Count == 0)
                throw new DataManageException(ExceptionType.System, "获取下载地址失败");
            // Only the first detail item is used, even if the service returns several.
            myItem.FilePath = result.Detail.Items[0].FilePath;
        }

        #region 内部函数

        /// <summary>
        /// 创建查询参数
        /// </summary>
         
        private MStorageQueryParam CreateQueryParam(int pageIndex, bool includeAuto)
        {
            MStorageQueryParam request = new MStorageQueryParam();
            request.QueryType = StorageQueryTypes.AppSign;
            request.SourceId = RunConfig.MainAppConfig.SoftwareAccount;
            request.SourceApp = SoftwareDefine.AppType;
            request.PageNo = pageIndex;
            // The query sets BizField2 to "1" only when automatic backups are excluded; the
            // listing below separately treats records whose BizField2 is "2" as automatic.
            if (!includeAuto)
                request.BizField2 = "1";
            return request;
        }

        /// <summary>
        /// 转换为备份文件列表
        /// </summary>
         
        private MBackupFileCollection SwitchToBackupFileList(MStorageCollection myResponse)
        {
            MBackupFileCollection result = new MBackupFileCollection();
            result.PageCount = myResponse.PageCount;
            result.PageIndex = myResponse.PageNo;
            result.Items = new List<MBackupFile>();
            if (myResponse.Items != null)
            {
                // MessageIndex is the zero-based position within this page only, so it restarts at
                // 0 on every page.
                int messageIndex = 0;
                foreach (var item in myResponse.Items)
                {
                    var backupFile = new MBackupFile();
                    backupFile.MessageId = item.MessageId;
                    backupFile.PhysicsId = item.PhysicsId;
                    backupFile.MessageIndex = messageIndex;
                    backupFile.CreateDate = item.CreateDate;
                    backupFile.FileName = item.BizCode;
                    // BizField1 is an underscore-separated list whose first two parts are size and
                    // full-package flag, with an optional third part of app entries. For example,
                    // "2048.7_1_..." yields FileSize 2048 and IsFullPackage true. With fewer than
                    // two parts, both fields keep their defaults.
                    string[] fileInfo = item.BizField1.Split('_');
                    if (fileInfo.Length >= 2)
                    {
                        // The size is parsed as float and then cast, so any fraction is truncated
                        // (2048.7 becomes 2048).
                        backupFile.FileSize = (Int64)float.Parse(fileInfo[0]);
                        backupFile.IsFullPackage = fileInfo[1] == "1";
                    }
                    backupFile.AppTitles = this.FormatAppTitles(fileInfo, backupFile);
                    backupFile.IsAutoBackup = item.BizField2 == "2";
                    result.Items.Add(backupFile);
                    messageIndex++;
                }
            }
            return result;
        }

        /// <summary>
        /// 格式化应用名称
        /// </summary>
         
        private string FormatAppTitles(string[] myFileInfo, MBackupFile myFile)
        {
            string result = string.Empty;
            if (myFileInfo.Length >= 3)
            {
                // The third part is a comma-separated list of dash-separated entries; the second
                // piece of each entry is appended followed by ", ".
                string[] apps = myFileInfo[2].Split(',');
                foreach (string item in apps)
                {
                    string[] info = item.Split('-');
                    result += info[1] + ", ";
                }
                result = result.TrimEnd(',');
            }
            return result;
        }

        /// <summary>
        /// 创建下载参数
        /// </summary>
         
        private MStorageDownloadParam CreateDonwloadParam(MBackupFile sender)
        {
            // Identifies the package by PhysicsId, using the same account and app type as the list
            // query.
            MStorageDownloadParam result = new MStorageDownloadParam();
            result.SourceApp = SoftwareDefine.AppType;
            result.SourceId = RunConfig.MainAppConfig.SoftwareAccount;
            result.PhysicsId = sender.PhysicsId;
            return result;
        }
        #endregion
    }
}
