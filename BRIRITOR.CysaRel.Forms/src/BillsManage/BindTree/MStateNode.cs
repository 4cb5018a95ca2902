/*
 * Records the display name of each bill state, keyed by its one-character id as a string. It marks
 * some states as symbol states and keeps the single-character value used for deleted data, which
 * defaults to "E".
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.CysaRel.Forms.BillsManage.BindTree
{
    /// <summary>
    /// 状态节点
    /// </summary>
    public sealed class MStateNode : NodeAbstract
    {
        /// <summary>
        /// 符号状态列表
        /// </summary>
        public List<string> SymbolStates { get; private set; }
        private string m_DeleteStateValue; //删除状态数据的值

        /// <summary>
        /// 状态节点
        /// </summary>
        public MStateNode()
        {
            MappingNames = new Dictionary<string, string>();
            SymbolStates = new List<string>();
            // Assigned through the property, so the length check also covers the default.
            DeleteStateValue = "E"; //默认值
        }

        /// <summary>
        /// 添加状态
        /// </summary>
        /// <param name="stateId">状态编号</param>
        /// <param name="stateName">状态显示名</param>
        /// <param name="isSymbolState">是否符号状态，默认是false</param>
        public void AddState(char stateId, string stateName, bool isSymbolState = false)
        {
            if (string.IsNullOrEmpty(stateName))
                throw new CysaRelException(BRIRITOR.Common.ExceptionType.ArgumentIsNullOrEmpty
                    , "stateName不能为空。");

            string mykey = stateId.ToString();
            // A repeated id is ignored: the first name stays, and a later isSymbolState flag is
            // not applied.
            if (MappingNames.ContainsKey(mykey))
                return;

            MappingNames.Add(mykey, stateName);
            if (isSymbolState) SymbolStates.Add(mykey);
        }

        /// <summary>
        /// 删除状态数据的值
        /// </summary>
        public string DeleteStateValue
        {
            get
            {
                return m_DeleteStateValue;
            }
            set
            {
                // Null and empty pass, so the value can be cleared; any other value must be
                // exactly one character, the same length as the keys AddState builds from a char.
                if (!string.IsNullOrEmpty(value) && value.Length != 1)
                    throw new CysaRelException(BRIRITOR.Common.ExceptionType.ArgumentException
                        , "DeleteStateValue长度必须为1。");

                m_DeleteStateValue = value;
            }
        }

    }
}
