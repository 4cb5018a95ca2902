/*
 * Holds a template's basic definition (name, title, category and remark), filled from one
 * definition-table row by BTemplateManage.ReadTemplateBase; each property only reads or writes its
 * backing field, with no checks.
 */
using BRIRITOR.Common.DBUtility;

namespace BRIRITOR.CysaRel.VerManage
{
    /// <summary>
    /// 模板基本信息
    /// </summary>
    public class MTemplateBase
    {
        private string m_TemplateName;
        private string m_TemplateTitle;
        private string m_TemplateSort;
        private string m_Remark;

        /// <summary>
        /// 模板名称
        /// </summary>
        public string TemplateName { get=> m_TemplateName; set=>m_TemplateName = value; }
        /// <summary>
        /// 模板标题
        /// </summary>
        public string TemplateTitle { get=>m_TemplateTitle;set=>m_TemplateTitle = value; }
        /// <summary>
        /// 模板类别
        /// </summary>
        public string TemplateSort { get=>m_TemplateSort; set=>m_TemplateSort = value;}
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get=>m_Remark; set=>m_Remark = value; }
    }

}
