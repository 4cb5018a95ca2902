/*
 * Builds a StorageMessager for subclasses from the main application config, setting its proxy,
 * base URL and download directory, and attaching an MCommAuth filled with the configured account,
 * password, business id and request type. CreateFileMessager calls CreateCommAuth itself, so each
 * messager gets a fresh authentication object read from RunConfig at the moment of the call.
 */
using System.Runtime.CompilerServices;

using BRIRITOR.Common;
using BRIRITOR.Common.IO;
using BRIRITOR.NetLibrary.Center2;
using BRIRITOR.NetLibrary.Center2.Model;

namespace BRIRITOR.DataManage.Bll
{
    /// <summary>
    /// 联网模块的设置
    /// </summary>
    internal abstract class BCommAbstract
    {
        #region Methods
        /// <summary>
        /// 创建文件读取器
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected StorageMessager CreateFileMessager()
        {
            StorageMessager myManager = new StorageMessager();
            myManager.Proxy = RunConfig.MainAppConfig.Proxy;
            myManager.BaseUrl = RunConfig.MainAppConfig.Url;
            // A new auth object is built on every call, so values changed in
            // RunConfig.MainAppConfig before this call are the ones carried by the new messager.
            myManager.CommAuth = CreateCommAuth();
            myManager.DownloadBaseDir = RunConfig.DownloadDirecotry;
            return myManager;
        }

        /// <summary>
        /// 创建认证信息
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private MCommAuth CreateCommAuth()
        {
            MCommAuth myAuth = new MCommAuth();
            myAuth.AccountName = RunConfig.MainAppConfig.AuthUserName;
            myAuth.Password = RunConfig.MainAppConfig.AuthUserPw;
            myAuth.Sender = MCASign.SourceTypes.Recovery;
            myAuth.SourceType = MCASign.SourceTypes.Recovery;
            myAuth.EntBizId = RunConfig.MainAppConfig.AuthBizId;
            myAuth.RequestType = RunConfig.MainAppConfig.CAAppType;
            return myAuth;
        }
        #endregion

    }

}
