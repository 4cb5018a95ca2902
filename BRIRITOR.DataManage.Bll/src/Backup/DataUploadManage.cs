/*
 * Uploads an offline backup data file to remote storage and checks the remote space beforehand.
 * BackupUpload checks that the file exists, builds a batch whose fields describe the file and the
 * applications it covers, sends it through the messager from the base class, and rethrows any
 * exception the messager recorded. IsEnableUpload asks the same kind of messager for the storage
 * space and reports whether any is left.
 */
using System;
using System.IO;
using System.Linq;
using BRIRITOR.Common;
using BRIRITOR.DataManage.Model;
using BRIRITOR.NetLibrary.Center2;
using BRIRITOR.NetLibrary.Center2.Model.File;
using BRIRITOR.NetLibrary.Center2.Model.Storage;
using BRIRITOR.CysaRel;

namespace BRIRITOR.DataManage.Bll.Backup
{
    /// <summary>
    /// 上传离线数据管理类
    /// </summary>
    class DataUploadManage : BCommAbstract
    {
        #region 上传数据文件
        /// <summary>
        /// 上传备份数据文件
        /// </summary>
        /// <param name="myConfig">上传备份数据时的参数配置</param>
        /// <param name="dataFilePath">离线数据文件的存放路径</param>
        public void BackupUpload(MBackupConfig myConfig, string dataFilePath)
        {
            // A missing file fails before any network call, with the path as the exception detail.
            if (!File.Exists(dataFilePath))
            {
                throw new DataManageException(ExceptionType.NoneFile, dataFilePath);
            }

            //创建上传文件的批次数据
            MBatchInfo updBatch = this.CreateUploadBatch(myConfig, dataFilePath);

            //创建消息处理类
            var messager = this.CreateFileMessager();

            //上传文件
            string nodeId = messager.StorageFileUpload(updBatch);
            // Failure is read from messager.Exception after the call and rethrown, so the caller
            // sees an exception.
            if (messager.Exception != null) throw messager.Exception;
        }
        /// <summary>
        /// 创建上传文件的批次数据
        /// </summary>
        /// <param name="myConfig">上传备份数据时的参数配置</param>
        /// <param name="dataFilePath">离线数据文件的存放路径</param>
        /// <returns>返回上传文件的批次数据</returns>
        private MBatchInfo CreateUploadBatch(MBackupConfig myConfig, string dataFilePath)
        {
            MBatchInfo updBatch = new MBatchInfo();
            // MessageId and PhysicsId each get a fresh UUID, so two uploads of the same file carry
            // different ids.
            updBatch.MessageId = LocalCodeManage.CreateUUID();
            updBatch.ActionType = BatchActionTypes.Cover;
            // Both sender and receiver are this installation's own account and app type.
            updBatch.SourceId = RunConfig.MainAppConfig.SoftwareAccount;
            updBatch.SourceApp = BRIRITOR.CysaRel.FrameRunConfig.SoftwareDefine.AppType;
            updBatch.DestinationId = RunConfig.MainAppConfig.SoftwareAccount;
            updBatch.DestinationApp = BRIRITOR.CysaRel.FrameRunConfig.SoftwareDefine.AppType;
            updBatch.PhysicsId = LocalCodeManage.CreateUUID();
            updBatch.BizCode = Path.GetFileName(dataFilePath);
            //BizField1中保存的值是：离线数据文件的大小，是否包含业务数据，备份应用的类型
            updBatch.BizField1 = this.GetFileInfo(myConfig, dataFilePath);
            // The file name decides the data kind: a name containing _BizAll_ marks business data,
            // and any other name marks software data.
            updBatch.BizField2 = updBatch.BizCode.Contains("_BizAll_") ? ConstState.BACKUP_BIZ_DATA : ConstState.BACKUP_SOFT_DATA;
            updBatch.AddNormalFile(dataFilePath, "");
            return updBatch;
        }
        /// <summary>
        /// 获取备份数据文件的描述信息
        /// </summary>
        /// <param name="myConfig">上传备份数据时的参数配置</param>
        /// <param name="dataFilePath">离线数据文件的存放路径</param>
        /// <returns>返回文件的描述信息</returns>
        /// 描述信息包括：备份数据文件的大小，是否包含业务数据，备份应用的类型
        /// 多个信息使用“_”分割
        private string GetFileInfo(MBackupConfig myConfig, string dataFilePath)
        {
            // The second field is 0 when the name contains _BizAll_ and 1 otherwise.
            FileInfo fileInfo = new FileInfo(dataFilePath);
            //获得文件的大小
            float fileSize = fileInfo.Length/(1024*1024);
            //是否包含业务数据
            int bizSoft = fileInfo.Name.Contains("_BizAll_") ? 0 : 1;

            // Entries take the form type-title joined by commas. Two apps give "A-One,B-Two" once
            // the trailing comma is trimmed.
            string appTypes = string.Empty;
            //包含所有应用
            if (myConfig.IsAllApp)
            {
                // With IsAllApp set, every configured application is listed, in the collection's
                // enumeration order.
                foreach (MBizConfig item in RunConfig.AppCollection.Values)
                {
                    appTypes = appTypes + item.AppType + "-" + item.AppTitle + ",";
                }
            }
            else
            {
                //不包含所有应用，则获取部分应用
                foreach (MBizConfig item in RunConfig.AppCollection.Values)
                {
                    // Otherwise only applications whose AppType is in myConfig.AppTypes are
                    // listed. With none selected, the list is empty and the info ends with an
                    // underscore.
                    if (!myConfig.AppTypes.Contains(item.AppType)) continue;
                    appTypes = appTypes + item.AppType + "-" + item.AppTitle + ",";
                }
            }
            //去掉末尾的分割符号
            appTypes = appTypes.TrimEnd(new char[] { ',' });

            // The first field is the raw length in bytes, for example "5242880_1_A-One,B-Two", as
            // DownloadManage reads the list.
            string retInfo = string.Format("{0}_{1}_{2}", fileInfo.Length, bizSoft, appTypes);
            return retInfo;
        }
        #endregion

        #region 判断空间是否足够
        /// <summary>
        /// 判断远端存储空间是否足够，可以进行上传
        /// </summary>
        /// <returns>返回可以上传与否的布尔值</returns>
        public bool IsEnableUpload()
        {
            //创建消息处理类
            var messager = this.CreateFileMessager();
            //查询空间
            MStorageSpace myFileSpace = messager.StorageSpaceQuery();
            //查询存储空间失败
            if (!myFileSpace.IsSuccess) return false;
            //总空间已满
            if (myFileSpace.Surplus <= 0) return false;
            // Space counts as enough whenever any surplus is left; it is not compared with the
            // size of the file to be uploaded.
            return true;
        }
        #endregion
    }
}
