using System;
using BRIRITOR.UStyle;

using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;
using BRIRITOR.Common.DBUtility.RJEntity;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.Logout
{
    /// <summary>
    /// 客户端登录信息实体。
    /// </summary>
    [DBTableAttribute("Sys_Register_Client")]
    internal class MClientInfo : MObjectAbstract
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public MClientInfo()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public MClientInfo(bool isSetAdd)
            : base(isSetAdd)
        {
        }

        #region 数据字段

        /// <summary>
        /// 获取或设置 客户端Id。
        /// </summary>
        [DBFieldAttribute("Client_Id", DBFieldUsages.PrimaryKey)]
        public string ClientId { get; set; }

        /// <summary>
        /// 获取或设置 客户机网卡MAC地址。
        /// </summary>
        [DBFieldAttribute("Machine_Code")]
        public string MachineCode { get; set; }

        /// <summary>
        /// 获取或设置 软件激活日期。
        /// </summary>
        [DBFieldAttribute("Activate_Date")]
        public System.DateTime ActivateDate { get; set; }

        /// <summary>
        /// 获取或设置 是否为主客户端。
        /// </summary>
        [DBFieldAttribute("Is_Main_Client")]
        public bool IsMainClient { get; set; }

        /// <summary>
        /// 获取或设置 客户机计算机名。
        /// </summary>
        [DBFieldAttribute("Computer_Name")]
        public string ComputerName { get; set; }

        /// <summary>
        /// 获取或设置 客户机内网IP地址。
        /// </summary>
        [DBFieldAttribute("Local_IP")]
        public string LocalIP { get; set; }

        /// <summary>
        /// 获取或设置 客户端软件版本信息。
        /// </summary>
        [DBFieldAttribute("Client_Version")]
        public string ClientVersion { get; set; }

        /// <summary>
        /// 获取或设置 软件登录日期。
        /// </summary>
        [DBFieldAttribute("Login_Date")]
        public System.DateTime LoginDate { get; set; }
        
        #endregion
    }
}
