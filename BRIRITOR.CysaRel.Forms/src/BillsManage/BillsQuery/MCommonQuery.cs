/*
 * Groups query bind items by the module that raises the query, so one shared query toolbar can
 * find the items for the active module. AddQueryItem checks its arguments and appends each item
 * under its module key. AddNoneQueueItem files items that belong to no module under the
 * EMPTY_VALUE key and records that such a group exists.
 */
using BRIRITOR.Common;
using BRIRITOR.UStyle;
using System.Collections.Generic;
using BRIRITOR.UStyle.ControlEx;

namespace BRIRITOR.CysaRel.Forms.BillsManage.BillsQuery
{
  /// <summary>
  /// 通用单据查询配置项集合
  /// </summary>
  public class MCommonQuery
  {
    /// <summary>
    /// 空值
    /// </summary>
    public const string EMPTY_VALUE = "NULL";

    #region 自定义属性

    /// <summary>
    /// 获取是否支持空节点
    /// </summary>
    internal bool SupportEmyptModule { get; private set; }

    /// <summary>
    /// 查询日期字段名,如:必须全局唯一。不能为空,否则按日期进行的频率分析会有问题。
    /// </summary>
    public string QueryDateFieldName { get; set; }

    /// <summary>
    /// 模块ID字段名
    /// <para>外观连接模式的ModuleId字段名.如:FormName,PageClass...必须全局唯一</para>
    /// <para>RuleSequence字段名</para>
    /// </summary>
    public string ModuleFieldName { get; set; }

    /// <summary>
    /// 查询配置集合
    /// </summary>
    public Dictionary<string, List<UQueryBindItem>> QueryCollection { get; internal set; }

    #endregion
    #region 自定义方法

    /// <summary>
    /// 增加一个查询项
    /// <para>通用查询工具栏只需绑定到一个查询对象队列就可以了,因此需要为每个发起查询的单位定义唯一的标识</para>
    /// </summary>
    /// <param name="moduleId">模块ID;：如:窗体主键名或规则序列号</param>
    /// <param name="queryItem">查询对象</param>
    public void AddQueryItem(string moduleId, UQueryBindItem queryItem)
    {
      if (string.IsNullOrEmpty(moduleId))
      { throw new CysaRelException(ExceptionType.Argument, "moduleId模块Id不允许为空!"); }

      if (null == queryItem)
      { throw new CysaRelException(ExceptionType.Argument, "queryItem查询项不允许为Null!"); }

      // QueryCollection stays null until the first item is added, so anything that reads it must
      // handle null before any add.
      if (null == QueryCollection)
        QueryCollection = new Dictionary<string, List<UQueryBindItem>>(); ;

      // Items are appended, never replaced: adding the same item twice for one module leaves two
      // entries in that module's list.
      if (QueryCollection.ContainsKey(moduleId))
      {
        QueryCollection[moduleId].Add(queryItem);
      }
      else
      {
        List<UQueryBindItem> _nList = new List<UQueryBindItem>();
        _nList.Add(queryItem);
        QueryCollection.Add(moduleId, _nList);
      }
    }

    /// <summary>
    /// 增加没有模块归属的查询项
    /// </summary>
    /// <param name="queryItem"></param>
    public void AddNoneQueueItem(UQueryBindItem queryItem)
    {
      if (null == queryItem)
      { throw new CysaRelException(ExceptionType.Argument, "queryItem查询项不允许为Null!"); }

      // The flag is set before the add and is never cleared. An item passed to AddQueryItem with
      // the moduleId "NULL" lands in the same list without setting it.
      SupportEmyptModule = true;
      AddQueryItem(EMPTY_VALUE, queryItem);
    }

    #endregion

  }
}
