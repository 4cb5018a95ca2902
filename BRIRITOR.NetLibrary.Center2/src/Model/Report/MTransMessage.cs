/*
 * Describes one transaction item attached to a report through MCenterReport.TransItems: a
 * communication sign, the verification type, account and secret, and free-form extra information.
 * Every member is a simple get/set wrapper with no checks, and each string starts as null.
 */
using BRIRITOR.Common;

namespace BRIRITOR.NetLibrary.Center2.Model.Report
{
    public class MTransMessage
    {
        private string _CommSign;
        /// <summary>
        /// An unset instance holds the enum's zero value, which need not be a named VerifyTypes
        /// member.
        /// </summary>
        private VerifyTypes _VerifyType;
        private string _VerifyAccount;
        /// <summary>
        /// Account and password are kept in memory as ordinary strings, next to each other.
        /// </summary>
        private string _VerifyPassword;
        private string _OtherInfo;

        /// <summary>
        /// 通信标志
        /// </summary>
        public string CommSign { get => this._CommSign; set => this._CommSign = value; }

        /// <summary>
        /// 校验类型
        /// </summary>
        public VerifyTypes VerifyType { get => this._VerifyType; set => this._VerifyType = value; }

        /// <summary>
        /// 校验账号
        /// </summary>
        public string VerifyAccount { get => this._VerifyAccount; set => this._VerifyAccount = value; }

        /// <summary>
        /// 校验秘钥或密码
        /// </summary>
        public string VerifyPassword { get => this._VerifyPassword; set => this._VerifyPassword = value; }

        /// <summary>
        /// 其它信息
        /// </summary>
        public string OtherInfo { get => this._OtherInfo; set => this._OtherInfo = value; }
    }
}
