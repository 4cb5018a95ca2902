using System.Collections.Generic;
using System.Drawing;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Common.DBUtility;

namespace BRIRITOR.ClientUpdate.IBLL
{
    /// <summary>
    /// 客户端程序提供的升级配置(configuration.xml 的 realizeComponent 中实现)
    /// </summary>
    public interface IBizConfig
    {
        /// <summary>
        /// 升级服务器路径
        /// </summary>
        string UpgradeUrl { get; }

        /// <summary>
        /// 业务数据库类型
        /// </summary>
        DatabaseTypes BizDBType { get; }

        /// <summary>
        /// 业务数据库连接
        /// </summary>
        string BizDbConnection { get; }

        /// <summary>
        /// 用户数据库连接集合
        /// </summary>
        List<string> UserDBConnections { get; }

        /// <summary>
        /// 界面样式名称
        /// </summary>
        string StyleName { get; }

        /// <summary>
        /// 界面样式目录
        /// </summary>
        string StyleDirecotry { get; }

        /// <summary>
        /// 窗体图标
        /// </summary>
        Icon FormIcon { get; }

        /// <summary>
        /// 窗体背景色
        /// </summary>
        Color FormBackColor { get; }

        /// <summary>
        /// 软件信息
        /// </summary>
        MSoftware GetSoftwareInfo();

        /// <summary>
        /// 运行信息
        /// </summary>
        MRunConfig GetRunConfig();

        /// <summary>
        /// 代理设置
        /// </summary>
        MUpgradeProxy GetNetProxy();

        /// <summary>
        /// 工具集合
        /// </summary>
        List<MToolDefine> GetToolIds();
    }
}
