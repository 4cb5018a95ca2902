/*
 * Collects the entries of a code tree, each built as an MCodeTreeParam. Callers register entries
 * through AddStandardCodeSort or AddCustomCodeSort, and both go through AddCodeSort. AddCodeSort
 * checks the type and the name, builds the entry and appends it, so the list keeps call order.
 * Custom entries are marked CodeSorts.Maintain and carry an MBizMaintainData config.
 * AfterSelectBaseCode only stores a handler for other code to use.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.GridEx;

namespace BRIRITOR.CysaRel.Forms.BaseData
{
    /// <summary>
    /// 基础编码参数类
    /// </summary>
    public class MBaseCodeParam
    {
        /// <summary>
        /// Backing list created by the constructor; the internal CodeItems setter can replace it
        /// with another list or with null.
        /// </summary>
        private List<MCodeTreeParam> m_CodeItems;


        /// <summary>
        /// 构造函数
        /// </summary>
        public MBaseCodeParam()
        {
            m_CodeItems = new List<MCodeTreeParam>();
        }

        /// <summary>
        /// 编码项集合
        /// </summary>
        internal List<MCodeTreeParam> CodeItems
        {
            get { return m_CodeItems; }
            set { m_CodeItems = value; }
        }

        #region 事件
        /// <summary>
        /// 选择基础编码项发生后事件
        /// </summary>
        public CodeGridEventHandle AfterSelectBaseCode { get; set; }
        #endregion

        /// <summary>
        /// 增加基础编码类型
        /// </summary>
        /// <param name="codeSort">基础编码分类</param>
        /// <param name="codeName">菜单显示名称</param>
        /// <returns></returns>
        private MCodeTreeParam AddCodeSort(string codeType, string codeName, CodeSorts codeSort)
        {
            // A null or empty type or name throws CysaRelException with ParamEmpty before anything
            // is created, so a failed call leaves the list unchanged.
            if (String.IsNullOrEmpty(codeType))
                throw new CysaRelException(ExceptionType.ParamEmpty, "基础编码参数类型不能为空!");

            if ((String.IsNullOrEmpty(codeName)))
                throw new CysaRelException(ExceptionType.ParamEmpty, "基础编码参数名称不能为空!");

            // Replaces a list that was set to null; the setter writes m_CodeItems, so the Add
            // below goes to the new list.
            if (CodeItems == null) CodeItems = new List<MCodeTreeParam>();

            MCodeTreeParam vItem = new MCodeTreeParam();
            vItem.CodeType = codeType;
            vItem.CodeName = codeName;
            vItem.CodeSort = codeSort;

            // Duplicates are not checked: adding the same codeType twice gives two separate
            // entries.
            m_CodeItems.Add(vItem);
            return vItem;
        }

        /// <summary>
        /// 增加标准编码类型
        /// </summary>
        /// <param name="codeType"></param>
        /// <param name="codeName"></param>
        public void AddStandardCodeSort(string codeType, string codeName)
        {
            AddCodeSort(codeType, codeName, CodeSorts.BaseCode);
        }

        /// <summary>
        /// 增加自定义编码类型
        /// </summary>
        /// <param name="codeType"></param>
        /// <param name="codeName"></param>
        public void AddCustomCodeSort(string codeType, string codeName, MBizMaintainData myConfig)
        {
            // The config is checked before AddCodeSort runs, so a null config throws without
            // adding an entry.
            if (myConfig == null)
                throw new CysaRelException(ExceptionType.ParamEmpty, "新业务编码参数不能为空!");
            // The returned entry is the object already stored in the list, so setting
            // MaintainConfig afterwards changes the stored entry.
            MCodeTreeParam vItem = AddCodeSort(codeType, codeName, CodeSorts.Maintain);
            vItem.MaintainConfig = myConfig;
        }
    }

    /// <summary>
    /// 基础编码树项参数类
    /// </summary>
    public class MCodeTreeParam
    {        
        /// <summary>
        /// 构造方法
        /// </summary>
        public MCodeTreeParam()
        {
            //默认是基础编码
            CodeSort = CodeSorts.BaseCode;
        }

        /// <summary>
        /// 编码类别
        /// </summary>
        public string CodeType { get; set; }

        /// <summary>
        /// 编码显示内容
        /// </summary>
        public string CodeName { get; set; }
                
        /// <summary>
        /// 编码分类
        /// </summary>
        internal CodeSorts CodeSort { get; set; }
        
        /// <summary>
        /// 维护配置
        /// </summary>
        internal MBizMaintainData MaintainConfig { get; set; }
    }
}
