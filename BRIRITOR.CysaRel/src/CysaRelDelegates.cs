using System;
using System.Windows.Forms;
using BRIRITOR.CysaRel.Check;
using BRIRITOR.CysaRel.Reflect;

namespace BRIRITOR.CysaRel
{
    /// <summary>
    /// 打开逻辑模块窗体
    /// </summary>
    public delegate void OpenModuleEventHandle(string moduleId, string moduleName, string cmdText);

    /// <summary>
    /// 读取数据库连接配置
    /// </summary>
    public delegate MClientConnect ReadDBConfigEventHandle();

    /// <summary>
    /// 登录用户变更
    /// </summary>
    public delegate void UserChangedEventHandle();

    /// <summary>
    /// 关联调用
    /// </summary>
    public delegate object RelationCallEventHandle(string mySign, object myParams);

    /// <summary>
    /// 从子域置入反射配置
    /// </summary>
    public delegate void ReflectionConfigEventHandle(IReflectConfig sender);

    /// <summary>
    /// 判断是否执行该应用类型
    /// </summary>
    public delegate bool JudgeAppTypeEventHandler(string appType, string bizType);

    /// <summary>
    /// 在主线程中执行方法
    /// </summary>
    public delegate void MainThreadMethodEventHandle(MethodInvoker method);

    /// <summary>
    /// 异常处理
    /// </summary>
    public delegate void ExecptionEventHandle(Exception ex);

    /// <summary>
    /// 系统活跃的业务类型
    /// </summary>
    public enum ActivityBizTypes
    {
        Module,
        Plugin
    }
}
