/*
 * Helpers that break a dynamic template's full code into parts by splitting on underscores. The
 * first segment is the module id, and the first two characters of that segment are the system id.
 * Both helpers throw a LackOfParameter exception when the name has no underscore.
 */
using System;
using BRIRITOR.DynamicUI;
using BRIRITOR.DynamicUI.UIModel;
using BRIRITOR.CysaRel.Forms.Properties;
using BRIRITOR.Common;

namespace BRIRITOR.CysaRel.Forms.DynamicForm
{
    /// <summary>
    /// 动态窗口的事件帮助类。
    /// </summary>
    abstract class BDynamicAbstract
    {
        /// <summary>
        /// 从模板的全码中获取系统编码。
        /// </summary>
        /// <param name="templateName">模板名称。</param>
        /// <returns>系统编码。</returns>
        protected string GetSystemId(string templateName)
        {
            string[] values = templateName.Split('_');
            // For example, "AB12_Query" splits into "AB12" and "Query", which gives system id
            // "AB". A first segment shorter than two characters also throws.
            if (values.Length < 2 || values[0].Length < 2)
                throw new CysaRelException(Resources.H_2081, ExceptionType.LackOfParameter);
            string systemId = values[0].Substring(0, 2);
            return systemId;
        }

        /// <summary>
        /// 从模板的全码中获取模块Id。
        /// </summary>
        /// <param name="templateName">模板名称。</param>
        /// <returns></returns>
        protected string GetModuleId(string templateName)
        {
            string[] values = templateName.Split('_');
            // At least one underscore is required. Everything from the first underscore onward is
            // dropped, so "AB12_Query_X" gives "AB12".
            if (values.Length < 2)
                throw new CysaRelException(Resources.H_2081, ExceptionType.LackOfParameter);
            return values[0];
        }
    }
}
