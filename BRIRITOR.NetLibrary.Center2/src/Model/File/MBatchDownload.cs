using System;
using System.Text;
using BRIRITOR.NetLibrary.Center2;

namespace BRIRITOR.NetLibrary.Center2.Model.File
{
    /// <summary>
    /// 获取附件列表参数
    /// </summary>
    public class MBatchDownload : IBizCondition
    {
        #region 基本属性
        /// <summary>
        /// 目的ID
        /// </summary>
        public string DestinationId { get; set; }

        /// <summary>
        /// 文件下载方式：原生下载，文件ID下载，转存文件下载
        /// </summary>
        public DownloadTypes DownloadType { get; set; }

        /// <summary>
        /// 附件标识
        /// 通过附件标识下载附件内容时需要传入该参数
        /// 附件标识来自于下载附件相关文件池加载成功时回传的ID
        /// </summary>
        public string DownloadId { get; set; }

        /// <summary>
        /// 删除标志
        /// 如果为True，则通知央中心该附件已下载成功; 否则该附件将保留共其它应用下载 
        /// </summary>
        public bool DeleteFlag { get; set; }

        /// <summary>
        /// 存放一些额外的数据
        /// 一般当对象在回调方法internal static void AsyncDownloadCallBackMethod(AsyncDownloadResult myAsyncDownloadResult, EventArgs e); 
        /// 传递给该回调方法
        /// </summary>
        public object Tag { get; set; }
        #endregion 基本属性

        #region 私有方法
        /// <summary>
        /// 通讯配置信息
        /// </summary>
        /// <returns></returns>
        public string GetCommConfig()
        {
            // Builds a one-line summary of the download settings, as
            // "DownloadType：x,DestinationId：y,DownloadId：z". A null DestinationId or DownloadId is
            // written as nothing after its colon, so this never throws on unset ids. DeleteFlag
            // and Tag are not included.
            StringBuilder s = new StringBuilder();
            s.AppendFormat("DownloadType：{0},", this.DownloadType.ToString());
            s.AppendFormat("DestinationId：{0},", this.DestinationId);
            s.AppendFormat("DownloadId：{0}", this.DownloadId);
            return s.ToString();
        }
        #endregion 私有方法
    }
}
