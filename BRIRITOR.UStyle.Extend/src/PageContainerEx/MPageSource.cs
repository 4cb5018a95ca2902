using BRIRITOR.Common;
using BRIRITOR.Common.IO;
using BRIRITOR.UStyle.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BRIRITOR.UStyle.PageContainerEx
{
    /// <summary>
    /// 操作面板业务资源
    /// </summary>
    public class MPageSource
    {
        /// <summary>
        /// 如果业务组Id为空，加入预设组编号
        /// </summary>
        private String m_DefGroupId;
        /// <summary>
        /// 操作项集合
        /// </summary>
        private List<MPageGroup> m_GroupCollection;

        /// <summary>
        /// 业务资源新建
        /// </summary>
        /// <param name="sourceId"></param>
        /// <param name="defGroudId">业务组编号</param>
        public MPageSource(string sourceId, string defGroudId = "")
        {
            m_Index = 1;
            // A null or empty id is replaced by a new GUID, so SourceId is never empty.
            if (String.IsNullOrEmpty(sourceId))
                SourceId = Guid.NewGuid().ToString();
            else
                SourceId = sourceId;
            // An empty id is kept as is and only replaced when the default group is first built.
            m_DefGroupId = defGroudId;
            m_GroupCollection = new List<MPageGroup>();
        }
        /// <summary>
        /// 业务组集合
        /// </summary>
        public List<MPageGroup> GroupCollection
        {
            get { return m_GroupCollection; }
            private set { m_GroupCollection = value; }
        }
        /// <summary>
        /// 当前业务项组，Method for internal use only
        /// </summary>
        internal MPageGroup DefaultGroup
        {
            get
            {
                // Created on first use only, so a source that never receives loose items has no
                // default group in GroupCollection.
                if (m_DefaultGroup == null)
                {
                    // An id given to the constructor is kept; otherwise a new GUID is made once
                    // and reused from then on.
                    if (String.IsNullOrEmpty(m_DefGroupId))
                    {
                        m_DefGroupId = Guid.NewGuid().ToString();
                    }
                    m_DefaultGroup = new MPageGroup(m_DefGroupId, ResourcesEx.H_037, String.Empty);
                    // Index 0 sits below the explicit groups, whose numbers start at 1 in
                    // Add(MPageGroup).
                    m_DefaultGroup.Index = 0;
                    // The default group goes in at whatever position the collection has reached
                    // when it is first needed, not necessarily first.
                    GroupCollection.Add(m_DefaultGroup);
                }
                return m_DefaultGroup;
            }
        }
        /// <summary>
        /// 行，Method for internal use only
        /// </summary>
        internal int RowCount { get; set; }
        /// <summary>
        /// 列，Method for internal use only
        /// </summary>
        internal int ColumnCount { get; set; }
        /// <summary>
        /// 操作面板组
        /// </summary>
        public bool IsGroup { get; set; }
        /// <summary>
        /// 资源项Id
        /// </summary>
        public string SourceId { get; private set; }
        /// <summary>
        /// 用户自定义附加信息
        /// </summary>
        public object Tag { get; set; }

        #region Method

        /// <summary>
        /// 添加组节点
        /// </summary>
        /// <param name="model"></param>
        public void Add(MPageGroup model)
        {
            if (model == null)
                throw new UStyleException(ExceptionType.ParmNull, ResourcesLang.H_06);

            // Any Index the caller set is overwritten, so explicit groups are numbered 1, 2, 3… in
            // the order they are added.
            model.Index = m_Index;
            GroupCollection.Add(model);
            m_Index++;
        }


        private int m_Index = 1;
        private MPageGroup m_DefaultGroup;
        /// <summary>
        /// 添加单个节点，Method for internal use only
        /// </summary>
        internal void Add(MPageItem model)
        {
            // A null item is silently ignored here, whereas a null group throws.
            if (model == null) return;
            DefaultGroup.Add(model);
        }
        /// <summary>
        /// 添加Button组件
        /// </summary>
        /// <param name="itemName">名称</param>
        /// <param name="title">标题</param>
        /// <param name="hint">Tooltip</param>
        /// <param name="isVisible">是否显示</param>
        public void Add(String itemName, String title, string hint, bool isVisible = true)
        {
            DefaultGroup.Add(itemName, title, hint, isVisible);
        }
        /// <summary>
        /// 添加Button组件item
        /// </summary>
        /// <param name="itemName">名称</param>
        /// <param name="title">标题</param>
        /// <param name="hint">Tooltip</param>
        /// <param name="image">图片</param>
        /// <param name="isVisible">是否显示</param>
        /// <param name="isAsyncClick"></param>
        public void Add(string itemName, string title, string hint, Bitmap image, bool isVisible = true, PageItemState state= PageItemState.Normal, bool isAsyncClick = false)
        {
            DefaultGroup.Add(itemName, title, hint, image, isVisible, state,isAsyncClick);
        }
        /// <summary>
        /// 添加自定义行为Button组件item
        /// </summary>
        /// <param name="itemName"></param>
        /// <param name="title"></param>
        /// <param name="hint"></param>
        /// <param name="cmdText"></param>
        /// <param name="image"></param>
        public void AddCutsom(String itemName, String title, string hint, String cmdText, Bitmap image)
        {
            DefaultGroup.AddCutsom(itemName, title, hint, cmdText, image);
        }

        /// <summary>
        /// 返回所有的操作项集合, Method for internal use only
        /// </summary>
        /// <returns></returns>
        internal List<MPageItem> GetPageItems()
        {
            List<MPageItem> list = new List<MPageItem>();
            foreach (MPageGroup group in GroupCollection)
            {
                list.AddRange(group.Items);
            }

            //排序
            ObjectComparer<MPageItem> comparer = new ObjectComparer<MPageItem>(typeof(MPageItem), MPageItem.PM_INDEX, Direction.ASC);
            // The result follows the items' PM_INDEX property rather than group order. List.Sort
            // is not stable, so items with equal values may come back in any order.
            list.Sort(comparer);
            return list;
        }


        /// <summary>
        /// 通过编号取组
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public MPageGroup GetGrouop(string groupId)
        {
            if (GroupCollection == null)
                return null;
            MPageGroup res = null;
            foreach (MPageGroup group in GroupCollection)
            {
                // Exact, case-sensitive string comparison. The first match wins, and null is
                // returned when nothing matches.
                if (group.GroupId == groupId)
                {
                    res = group;
                    break;
                }
            }
            return res;
        }
        #endregion
    }
}
