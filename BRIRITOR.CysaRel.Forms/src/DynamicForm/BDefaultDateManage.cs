/*
 * Connects a dynamic query form's default date settings to the stored date filter record for its
 * module. The module id is the part of the template name before the first underscore. Reading
 * copies the stored record into an MDefaultDate. Updating loads the same record, overwrites its
 * range, dates and remember flag, and saves it. Both paths go through BDateFilterManage, so the
 * first read for a module and user stores a default record.
 */
using BRIRITOR.DynamicUI;
using BRIRITOR.DynamicUI.UIModel;
using BRIRITOR.CysaRel.Forms.BillsDate;
using BRIRITOR.CysaRel.Forms.Properties;
using BRIRITOR.Common;

namespace BRIRITOR.CysaRel.Forms.DynamicForm
{
    /// <summary>
    /// 关于默认日期的事件。
    /// </summary>
    class BDefaultDateManage : BDynamicAbstract
    {
        private BDateFilterManage m_DateManager;

        public BDefaultDateManage()
        {
            m_DateManager = new BDateFilterManage();
        }

        /// <summary>
        /// 读取默认日期。
        /// </summary>
        /// <returns></returns>
        public MDefaultDate ReadQueryFormDefaultDate(string templateName)
        {
            // Throws if the template name has no underscore. The lookup below may create and save
            // a default record.
            string moduleId = GetModuleId(templateName);
            MDateFilterParam dateParam = m_DateManager.GetDateFilterParam(moduleId);
            MDefaultDate defaultDate = new MDefaultDate();
            defaultDate.DataRange = dateParam.DateFilterType;
            defaultDate.EndDate = dateParam.EndDate;
            defaultDate.StartDate = dateParam.StartDate;
            defaultDate.IsAutoMemory = dateParam.IsRemember;
            defaultDate.TemplateName = templateName;
            return defaultDate;
        }

        public void UpdateQueryDefaultDate(MDefaultDate model)
        {
            // A null model is ignored and nothing is saved.
            if (model == null)
                return;
            string moduleId = GetModuleId(model.TemplateName);
            // The record is loaded again rather than built from the model, so its UUID, ModuleId
            // and UserSign are kept and only the four user-editable fields change.
            MDateFilterParam dateParam = m_DateManager.GetDateFilterParam(moduleId);
            dateParam.DateFilterType = model.DataRange;
            dateParam.IsRemember = model.IsAutoMemory;
            dateParam.StartDate = model.StartDate;
            dateParam.EndDate = model.EndDate;
            m_DateManager.SaveDateFilterParam(dateParam);
        }
    }
}
