/*
 * Sends each code table in a collection to an updater chosen by its package type: XML-built SQL,
 * standard script, extend script or inner script. Before running it, the updater gets the shared
 * app config and the code-file flag. After each table finishes, its share of the UpdateCode
 * progress block is credited. A null collection or null item list credits the whole block at once.
 */
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.ClientUpdate.Bll.Model;

namespace BRIRITOR.ClientUpdate.Bll.CodeUpdate
{
    /// <summary>
    /// 代码更新.
    /// 1.分为CMPT_CODE_XML,CMPT_CODE_SCRIPT类型.
    /// 2.CMPT_CODE_XML格式:标准，强制，有条件，映射，单层子表，多层子表（根据不同方式进行SQL拼接）.
    /// 3.CMPT_CODE_SCRIPT格式:标准，独立启动脚本，自定义启动脚本（执行SQL脚本）.
    /// </summary>
    internal class BCodeUpdate
    {
        #region 构造函数.

        public BCodeUpdate(BUpgradeLogManage logManager, MAppConfig appConfig)
        {
            m_LogManager = logManager;
            m_AppConfig = appConfig;
        }

        #endregion

        #region 字段.

        BUpgradeLogManage m_LogManager;
        MAppConfig m_AppConfig;

        #endregion

        //开始执行脚本.
        public void BeginUpdate(MCodeTableCollection sender, bool isCodeFile, float totalBlock)
        {
            // 检查.
            if (null == sender || null == sender.Items)
            {
                // With nothing to update, the full block is still credited so overall progress
                // reaches its expected total.
                m_LogManager.AddProgressValue(totalBlock, BlockTypes.UpdateCode);
                return;
            }

            // Each table gets an equal share; for example, totalBlock 30 over 3 tables credits 10
            // after each table.
            float prog = totalBlock / sender.Items.Count;

            //循环类型.
            BPackageAbstract baseUpdate = null;
            foreach (MCodeTable itemModel in sender.Items)
            {
                switch (itemModel.PackageType)
                {
                    case CodePackageTypes.Xml:
                        baseUpdate = new BUpdateByXml();
                        break;

                    case CodePackageTypes.StandardScript:
                        baseUpdate = new BUpdateByStandardScript();
                        break;

                    case CodePackageTypes.ExtendScript:
                        baseUpdate = new BUpdataByExtendScript();
                        break;

                    case CodePackageTypes.InnerScript:
                        baseUpdate = new BUpdateByCustomScript();
                        break;
                }

                //开始执行脚本.
                baseUpdate.AppConfig = m_AppConfig;
                // The script updaters read AppConfig (for the business database type) during
                // BeginUpdate, so both values are assigned before the call.
                baseUpdate.IsCodeFile = isCodeFile;
                baseUpdate.BeginUpdate(itemModel);

                //进度.
                m_LogManager.AddProgressValue(prog, BlockTypes.UpdateCode);
            }
        }
    }
}
