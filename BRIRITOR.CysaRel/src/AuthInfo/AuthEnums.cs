/*
 * Declares account, data-authority, user, module-sort and module-state enums plus a message key
 * used by the authorization code.
 */
using System;

namespace BRIRITOR.CysaRel.AuthInfo
{
    /// <summary>
    /// 账户类型
    /// </summary>
    public enum AccountTypes
    {
        Normal,
        Super
    }

    /// <summary>
    /// 数据权限
    /// </summary>
    public enum DataAuthoritys
    {
        All,
        Department,
        Personal
    }

    /// <summary>
    /// 用户状态
    /// </summary>
    public enum UserStates
    {
        /// <summary>
        /// Explicit values 0 to 6 keep stored numbers fixed even if members are reordered.
        /// </summary>
        Normal = 0,
        Disable = 1,
        Unauthorized = 2,
        Authorized = 3,
        Delete = 4,
        Unyoked = 5,
        CloudAccountError = 6
    }

    /// <summary>
    /// 模块类型
    /// </summary>
    public enum ModuleSorts
    {
        Form,
        AboutForm,
        LocalBusiness,
        WsBusinessPage,
        /// <summary>
        /// A Chinese identifier is valid C#; ToString returns it exactly as written.
        /// </summary>
        管理后台
    }

    /// <summary>
    /// 模块状态
    /// </summary>
    [Flags]
    public enum ModuleStates
    {
        /// <summary>
        /// Values are powers of two so states combine, e.g. Enable | IsInvisible is 5; test one
        /// with a bitwise AND or HasFlag.
        /// </summary>
        Enable = 1,
        Forbidden = 2,
        IsInvisible = 4
    }

    /// <summary>
    /// 权限提示
    /// </summary>
    internal static class StringResource
    {
        internal static class Table
        {
            internal const string UserNameNull = "UserNameNull";
        }
    }
}
