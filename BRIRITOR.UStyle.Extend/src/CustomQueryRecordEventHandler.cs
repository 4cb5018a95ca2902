using System;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 自定义的查询处理
    /// </summary>
    /// <param name="selectText">选择的文本</param>
    /// <returns>返回null时，表示查不到，任何值表示定位到此值处</returns>
    public delegate object CustomQueryRecordEventHandler(ref String selectText);
}
