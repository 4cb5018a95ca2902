/*
 * Talks to the remote storage service about the main application's backup files. DeleteBackupFile
 * builds a request from the running app type, the main account and the file's physical id, then
 * sends a delete. GetAccountSpaceInfo queries the account's storage space and returns it as
 * formatted text. Each call gets a fresh messager from CreateFileMessager.
 */
using System;
using BRIRITOR.DataManage.Model;
using BRIRITOR.NetLibrary.Center2;
using BRIRITOR.NetLibrary.Center2.Model;
using BRIRITOR.NetLibrary.Center2.Model.Storage;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.NetLibrary;

namespace BRIRITOR.DataManage.Bll
{
    class SpaceManage : BCommAbstract
    {
        private MStorageDownloadParam CreateDeleteParam(MBackupFile sender)
        {
            MStorageDownloadParam model = new MStorageDownloadParam();
            model.SourceApp = BRIRITOR.CysaRel.FrameRunConfig.SoftwareDefine.AppType;
            model.SourceId = RunConfig.MainAppConfig.SoftwareAccount;
            model.PhysicsId = sender.PhysicsId;
            return model;
        }

        /// <summary>
        /// 删除在线文件
        /// </summary>
        /// <param name="model"></param>
        public void DeleteBackupFile(MBackupFile model)
        {
            // A null file is rejected before any request is built; errors from the delete call
            // itself are not caught here and reach the caller.
            if (model == null)
                throw new DataManageException(ExceptionType.Critical, DataResourceInfo.Text(206));
            MStorageDownloadParam param = CreateDeleteParam(model);
            StorageMessager messager = CreateFileMessager();
            messager.StorageFileDelete(param);
        }

        public string GetAccountSpaceInfo()
        {
            string msg = string.Empty;
            try
            {
                StorageMessager messager = CreateFileMessager();
                MStorageSpace model = messager.StorageSpaceQuery();
                // A failed query and a thrown exception use the same message template and differ
                // only in the reason text.
                if (!model.IsSuccess)
                    msg = string.Format(DataResourceInfo.Text(2830), RunConfig.MainAppConfig.AuthUserName, Properties.Resources.L_220);
                else
                {
                    
                    // Sizes are divided by 2^20 as floats, with used taken as Total minus Surplus;
                    // for example, Total 3145728 and Surplus 1048576 give total 3.0 and used 2.0.
                    float total = model.Total / 1048576.0F;
                    float used = (model.Total - model.Surplus) / 1048576.0F;
                    msg = string.Format(DataResourceInfo.Text(2852), RunConfig.MainAppConfig.AuthUserName, used, total);
                }
            }
            catch (Exception e)
            {
                // Any exception, including one from creating the messager, is turned into the
                // returned text, so this method does not throw for those.
                msg = string.Format(DataResourceInfo.Text(2830), RunConfig.MainAppConfig.AuthUserName, e.Message);
            }
            return msg;
        }
    }
}
