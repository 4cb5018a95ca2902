using BRIRITOR.ClientUpdate.Bll.FileUpdate;
using BRIRITOR.ClientUpdate.Model;

namespace BRIRITOR.ClientUpdate.Bll.Model
{
    /// <summary>
    /// 用于安装导入器(传入、传出参数数据类型 )
    /// <remarks>
    /// 历史记录:
    /// <para> 2014-1-28 编写                                </para>
    /// </remarks>
    /// </summary>
    public class MImportPackage
    {
        #region  属性

        /// <summary>
        /// 获取或者设置升级信息
        /// </summary>
        public MAppConfig AppConfig { get; set; }


        /// <summary>
        /// 获取或者设置升级包名称
        /// </summary>
        public string PackageName { get; set; }

        /// <summary>
        /// 获取或者设置升级包路径
        /// </summary>
        public string PackagePath { get; set; }

        /// <summary>
        /// 获取或者设置升级包版本
        /// </summary>
        public string PackageVersion { get; set; }

        /// <summary>
        /// 获取或者设置升级包类型(true=代码包;false=程序集包)
        /// </summary>
        public bool IsCodePackage { get; set; }

        /// <summary>
        /// 获取或者设置导入结果
        /// </summary>
        public ExecResultTypes ImportResult { get; set; }

        /// <summary>
        /// 获取或者设置处理升级包组件
        /// </summary>
        internal FileFlowManage FileManager { get; set; }

        #endregion  属性
    }
}
