using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.DBUtility.RJEntity.Model;
using BRIRITOR.Common.DBUtility.Stateless;

namespace BRIRITOR.Common
{
    /// <summary>
    /// 执行SQL Data事件
    /// </summary>
    /// <param name="sender"></param>
    public delegate void DataExecuteEventHandler(IDataHelper sender);


   /// <summary>
    /// 更新事件
    /// </summary>
    /// <param name="model"></param>
    public delegate void UpdateEventHandler(MUpdateInfo model);

   /// <summary>
   /// 执行SQL Entity事件
   /// </summary>
   /// <param name="sender"></param>
    public delegate void EntityExecuteEventHandler(EntityExecute sender);

   /// <summary>
   /// 执行SQL Stateless事件
   /// </summary>
   /// <param name="sender"></param>
    public delegate void StatelessExecuteEventHandle(StatelessExecutor sender);
}
