/*
 * Reply of a unified upgrade request: result code, error text and the returned file bytes.
 */
using System;
using BRIRITOR.ClientUpdate.Bll;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 统一升级时中心返回的文件
    /// </summary>
    [Serializable]
    public class MUnifiedFileInfo
    {
        public string ResultCode { get; set; }

        public string ErrorInfo { get; set; }

        public byte[] FileBody { get; set; }

        /// <summary>
        /// 是否成功
        /// </summary>
        public bool IsSuccess
        {
            // The code must equal RJSpecialString.SUCCESS_RESULT exactly, by ordinal comparison;
            // null or any other code, FAIL_RESULT included, gives false.
            get { return ResultCode == RJSpecialString.SUCCESS_RESULT; }
        }
    }
}
