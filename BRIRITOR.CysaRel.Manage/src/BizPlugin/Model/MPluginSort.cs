using System.Collections.Generic;
using BRIRITOR.CysaRel.Forms.BizPlugin.Model;
using BRIRITOR.UStyle;

namespace BRIRITOR.CysaRel.Manage.BizPlugin.Model
{
    /// <summary>
    /// 插件分类
    /// </summary>
    internal class MPluginSort
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="code"></param>
        /// <param name="name"></param>
        public MPluginSort(string code, string name)
        {
            // Only code and name are set here. PluginItems and BindPanel stay null until assigned,
            // so callers must fill them before iterating or binding.
            this.SortCode = code;
            this.SortName = name;
        }

        /// <summary>
        /// 工具分类编码
        /// </summary>
        public string SortCode { get; set; }
        /// <summary>
        /// 工具分类名称
        /// </summary>
        public string SortName { get; set; }
        /// <summary>
        /// 包含的插件集合
        /// </summary>
        public List<MPluginEntity> PluginItems { get; set; }
        /// <summary>
        /// 绑定的分组
        /// </summary>
        public UPanel BindPanel { get; set; }
    }
}
