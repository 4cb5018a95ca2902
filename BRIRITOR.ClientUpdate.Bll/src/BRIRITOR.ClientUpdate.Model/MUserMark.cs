/*
 * A user mark with its sort items and its business marks keyed by string; both collections start
 * empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 用户标识及其排序、业务标识
    /// </summary>
    public class MUserMark
    {
        public string UserMark { get; set; }

        public List<string> SortItems { get; set; } = new List<string>();

        public Dictionary<string, List<string>> BizMarkItems { get; set; } = new Dictionary<string, List<string>>();
    }
}
