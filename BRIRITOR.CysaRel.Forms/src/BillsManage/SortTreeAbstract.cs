/*
 * Base for the classification tree of a bills-management view. A derived class supplies the tree
 * data and the per-type bill counts, and InitSortTree hands both to the bound UModuleTree. The
 * tree source is created lazily on first access and takes its node creation type and display mode
 * from CurrentConfig. CurrentConfig and BindSortTree must therefore be set before InitSortTree
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using BRIRITOR.UStyle;

using BRIRITOR.Common;
using BRIRITOR.CysaRel.Forms.BillsManage.BindTree;
using BRIRITOR.CysaRel.Forms.BillsManage.ConfigInfo;
using BRIRITOR.CysaRel.Forms.BizPlugin;

namespace BRIRITOR.CysaRel.Forms.BillsManage
{
    public abstract class SortTreeAbstract
    {
        #region 成员

        /// <summary>
        /// Built on the first read of CurrentSource and kept for the rest of the object's lifetime.
        /// </summary>
        private MTreeSource m_CurrentSource = null;

        #endregion

        #region 属性

        /// <summary>
        /// On the first read, builds the source through CreateTreeSource and throws a
        /// DevelopException if that returns null. It then copies the node creation type and display
        /// mode from CurrentConfig; these are applied only once, so later config changes do not
        /// reach a source that is already built.
        /// </summary>
        public MTreeSource CurrentSource {
            get {
                if( m_CurrentSource == null ) {
                    m_CurrentSource = this.CreateTreeSource();
                    if( m_CurrentSource == null ) {
                        throw new CysaRelException( ExceptionType.DevelopException, "树形数据源不能为空" );
                    }
                    m_CurrentSource.NodeCreateType = this.CurrentConfig.NodeCreateType;
                    m_CurrentSource.NodeDisplayMode = this.CurrentConfig.NodeDisplayMode;
                }
                return m_CurrentSource;
            }
        }

        /// <summary>
        /// 配置信息
        /// </summary>
        internal MUserManageConfig CurrentConfig { get; set; }

        /// <summary>
        /// 树形列表
        /// </summary>
        internal UModuleTree BindSortTree { get; set; }
        /// <summary>
        /// 改变节点显示方式之后触发
        /// </summary>
        internal ChangeNodeDisplayModeEventHandle AfterChangeNodeDisplayMode { get; set; }
        /// <summary>
        /// 初始化树之后触发
        /// </summary>
        internal Action AfterInitTree { get; set; }
        #endregion

        #region methods

        /// <summary>
        /// 创建树形数据对象
        /// </summary>
        /// <returns></returns>
        protected abstract MTreeSource CreateTreeSource();

        /// <summary>
        /// 计算业务类型的单据数量
        /// <para>
        /// dateFilter:日期过滤条件
        /// </para>
        /// </summary>
        protected abstract List<MSortCount> CalculateBizBillsCount( string dateFilter );

        /// <summary>
        /// 初始化树形列表
        /// </summary>
        internal void InitSortTree()
        {
            // These delegates are assigned even when binding is skipped below.
            this.BindSortTree.GetBizBillsCount = this.CalculateBizBillsCount;
            this.BindSortTree.AfterChangeNodeDisplayMode = this.AfterChangeNodeDisplayMode;
            this.BindSortTree.AfterInitTree = AfterInitTree;
            // A source that is not state-rooted needs a module list. Without ModuleConfig or its
            // ModuleList, the tree is not bound.
            if( !this.CurrentSource.IsStateRootNode ) {
                if( this.CurrentSource.ModuleConfig == null || this.CurrentSource.ModuleConfig.ModuleList == null ) {
                    return;
                }
            }
            BindSortTree.BindSortTree( this.CurrentSource );
        }


        #endregion

        #region 功能响应

        /// <summary>
        /// 节点选中后触发
        /// </summary>
        public virtual void AfterSelectNode( string myModuleId, string myStatus )
        {

        }
        #endregion
    }
}
