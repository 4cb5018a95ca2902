/*
 * Holds the data objects used to manage check rules. MRuleCache keeps one module's user rule rows
 * in a BindingList, with a flag that marks whether they were edited, and can filter those rows by
 * sort. MRuleModule describes a module record with its package directory and attached sorts.
 * MRuleSort describes one sort group with its code, name, package and sequence number. Assigning
 * MRuleModule.ModuleId also fills ModuleName from UserPersonalize.ModuleCollection when a matching
 * module is listed there.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.ComponentModel;

namespace BRIRITOR.CysaRel.Forms.CheckRule
{
    /// <summary>
    /// 存储规则的集合信息
    /// </summary>
    public class MRuleCache
    {
        #region 公共属性
        /// <summary>
        /// 模块编码
        /// </summary>
        public string ModuleId { get; set; }

        /// <summary>
        /// 用于标识规则是否做了修改
        /// </summary>
        public bool IsChanged { get; set; }

        /// <summary>
        /// GridControl的数据源
        /// </summary>
        public BindingList<MUserRuleDefine> Items { get; set; }
        #endregion
        #region 公共方法
        /// <summary>
        /// 根据分组取得规则
        /// </summary>
        /// <param name="sortId"></param>
        /// <returns></returns>
        public BindingList<MUserRuleDefine> GetRuleBySort(string sortId)
        {
            // A fresh list is built on each call, so adding to or removing from the result leaves
            // Items unchanged.
            BindingList<MUserRuleDefine> items = new BindingList<MUserRuleDefine>();
            // Items must be assigned before this is called; when it is null the foreach throws a
            // NullReferenceException.
            foreach (MUserRuleDefine item in Items)
            {
                // Uses plain string equality and keeps the original order. A null sortId matches
                // only rows whose SortId is also null.
                if (item.SortId != sortId) continue;
                items.Add(item);
            }
            return items;
        }
        #endregion
    }
    /// <summary>
    /// 规则写入的模块信息
    /// id
    /// </summary>
    public class MRuleModule : MObjectAbstract
    {
        #region 私有变量
        /// <summary>
        /// These backing fields are only read and written through the matching properties below.
        /// </summary>
        private string m_UUID;
        private string m_ModuleId;
        private string m_ModuleName;
        private string m_PackageId;
        private List<MRuleSort> m_AttachSort;
        #endregion
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public MRuleModule()
            : base()
        {


        }

        public MRuleModule(bool isSetAdd)
            : base(isSetAdd)
        {


        }
        #endregion
        #region 公共属性

        /// <summary>
        /// UUID
        /// </summary>
        public string UUID
        {
            set { m_UUID = value; }
            get { return m_UUID; }
        }

        /// <summary>
        /// Id
        /// </summary>
        public string ModuleId
        {
            set
            {
                // The id is stored before the lookup, so the getter returns the new value even
                // when no module matches.
                m_ModuleId = value;
                // Looks up the module whose ModuleId equals the assigned value, to take its
                // display name.
                BRIRITOR.CysaRel.AuthInfo.MModuleDefine myInfo = UserPersonalize.ModuleCollection.Find(delegate(BRIRITOR.CysaRel.AuthInfo.MModuleDefine mySub)
                   { return mySub.ModuleId == value; }
                    );
                // When no module matches, ModuleName keeps whatever value it had before.
                if (myInfo != null)
                    ModuleName = myInfo.ModuleName;
            }
            get { return m_ModuleId; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string ModuleName
        {
            set { m_ModuleName = value; }
            get { return m_ModuleName; }
        }
        /// <summary>
        /// 目录 如选择“（21）进销存”时，其packageId值为"data-dbInterfix-RuleData-04"
        /// </summary>
        public string PackageId
        {
            set { m_PackageId = value; }
            get { return m_PackageId; }
        }
        /// <summary>
        /// 附属的分组
        /// </summary>
        public List<MRuleSort> RuleSorts
        {
            // Neither constructor creates this list, so RuleSorts stays null until a caller
            // assigns it.
            set { m_AttachSort = value; }
            get { return m_AttachSort; }
        }
       
        #endregion
    }
    /// <summary>
    /// 分组
    /// </summary>
    public class MRuleSort : MObjectAbstract
    {
        #region 私有变量
        private string m_SortId;
        private string m_SortCode;
        private string m_SortName;
        private string m_PackageId;
        /// <summary>
        /// Order value of the sort; nothing in this class sorts by it.
        /// </summary>
        private int m_SeqNo;
        #endregion
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public MRuleSort()
            : base()
        {


        }

        public MRuleSort(bool isSetAdd)
            : base(isSetAdd)
        {


        }
        #endregion
        #region 公共属性
        /// <summary>
        /// 编号
        /// </summary>
        public string SortId
        {
            set { m_SortId = value; }
            get { return m_SortId; }
        }
        /// <summary>
        /// 编码
        /// </summary>
        public string SortCode
        {
            set { m_SortCode = value; }
            get { return m_SortCode; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string SortName
        {
            set { m_SortName = value; }
            get { return m_SortName; }
        }
        /// <summary>
        /// 目录
        /// </summary>
        public string PackageId
        {
            set { m_PackageId = value; }
            get { return m_PackageId; }
        }
        /// <summary>
        /// 顺序
        /// </summary>
        public int SeqNo
        {
            set { m_SeqNo = value; }
            get { return m_SeqNo; }
        }

        #endregion
    }
}
