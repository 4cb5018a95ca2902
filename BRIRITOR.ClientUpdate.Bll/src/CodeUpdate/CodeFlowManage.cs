/*
 * Drives a code upgrade. It logs the start and asks BCodeManage whether the server collection may
 * be applied, copying its warning state. It then downloads the matching scripts and the code
 * files, overwrites each table's settings from the downloaded mapping file, and hands the
 * collection to BCodeManage to apply. A refused update credits 10 progress units and returns None,
 * and any later step that returns false ends with Failure. The warning properties are only
 * meaningful after UpdateCode has run the check.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.ClientUpdate.Bll.FileDownload;
using BRIRITOR.ClientUpdate.Bll.Properties;
using BRIRITOR.ClientUpdate.Bll.ScriptUpdate;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Log.ClientProvideLib;
using BRIRITOR.NetLibrary;

namespace BRIRITOR.ClientUpdate.Bll.CodeUpdate
{
    /// <summary>
    /// 代码文件流程管理.
    /// </summary>
    internal class CodeFlowManage
    {
        #region 构造函数...

        public CodeFlowManage(BUpgradeLogManage logManager, Model.MAppConfig appConfig)
        {
            m_LogManager = logManager;
            m_AppConfig = appConfig;
            // The same log manager and config are passed to BCodeManage, the script flow and the
            // downloader, so progress and log entries build up in one place.
            m_CodeManager = new BCodeManage(logManager, appConfig);

            //警告.
            IsCodeUpgradeWarning = false;
        }

        #endregion

        #region 字段...

        BUpgradeLogManage m_LogManager;
        Model.MAppConfig m_AppConfig;
        BCodeManage m_CodeManager;

        #endregion

        #region 其它属性.

        /// <summary>
        /// 内核升级.
        /// </summary>
        public Boolean IsCodeUpgradeWarning { get; private set; }

        /// <summary>
        /// 内核升级描述.
        /// </summary>
        public String CodeUpgradeWarningInfo { get; private set; }

        /// <summary>
        /// 本地内核对应的脚本版本.
        /// </summary>
        public int LocalScriptVersion { get; private set; }
        #endregion

        #region 更新内核...

        //更新.
        public ExecResultTypes UpdateCode(MCodeTableCollection myCodeInfo, String scriptBaseUrl)
        {
            //检查.
            if (String.IsNullOrEmpty(scriptBaseUrl))
                throw new ClientUpdateException(ExceptionTypes.BizDeal, Resources.H_457);

            //1.升级开始.
            m_LogManager.AddProccessLogContent(String.Format(Resources.H_451
                                               , m_AppConfig.AppTitle, m_AppConfig.CodeVersion, myCodeInfo.CodeVersion), LogStates.Info);

            //3.检查是否允许更新.
            Boolean isResult = m_CodeManager.IsEnableUpdate(myCodeInfo, false);
            // The warning state is copied straight after the check, so callers can see it even
            // when the update is refused.
            IsCodeUpgradeWarning = m_CodeManager.IsCodeUpgradeWarning;
            CodeUpgradeWarningInfo = m_CodeManager.CodeUpgradeWarningInfo;
           
            if (!isResult)
            {
                // A refused update still credits a fixed 10 units to the UpdateCode block.
                m_LogManager.AddProgressValue(10.0F, BlockTypes.UpdateCode);
                return ExecResultTypes.None;  //无需升级.
            }

            //4.下载脚本（之前是同步代码文件时进行，现在改成不同模块）.
            ScriptFlowManage scriptManage = new ScriptFlowManage(m_LogManager, m_AppConfig);
            // Scripts for the collection's script version must be in place first; if this fails,
            // no code file is downloaded.
            isResult = scriptManage.UpdateScriptByCode(scriptBaseUrl, myCodeInfo.ScriptVersion);
            if (!isResult)
                return ExecResultTypes.Failure;

            //5.更新代码.
            isResult = SubBeginUpdateCode(myCodeInfo);
            // A false result from download, mapping or apply ends the run without the completion
            // log entry.
            if (!isResult )
                return ExecResultTypes.Failure;  //更新失败.

            //升级结束.
            m_LogManager.AddProccessLogContent(String.Format(Resources.H_459, m_AppConfig.AppTitle), LogStates.Info);

            return ExecResultTypes.Success;  //Sucess.
        }

        //是否需要更新.
        private Boolean IsNeedUpgradeCode(MCodeTableCollection myCodeList)
        {
            //脚本为空，不更新.
            if (null == myCodeList) 
                return false;

            // CodeVersion is a string, and int.Parse throws on a non-numeric value. For example,
            // server "105" against local 104 needs an update, while "104" does not.
            int newCodeVersion = int.Parse(myCodeList.CodeVersion);

            //服务器版本小于等于本地版本（不更新）.
            if (newCodeVersion <= m_AppConfig.CodeVersion) 
                return false;

            return true;
        }

        //同步配置信息.
        private void SnycCodeTableCollection(ref MCodeTableCollection myCollection, List<MCodeTable> mappingCollection)
        {
            // Every table in the server collection must have a mapping entry with the same
            // TableName.
            foreach (MCodeTable itemModel in myCollection.Items)
            {
                //查找指定脚本包.
                MCodeTable tempItem = mappingCollection.Find(myModel => myModel.TableName == itemModel.TableName);
                // A single missing mapping entry throws and stops the whole update.
                if (null == tempItem)
                {
                    String errInfo = String.Format(Resources.H_462, itemModel.TableName);
                    throw new ClientUpdateException(errInfo);  //不存在.
                }

                //以服务器的为准.
                itemModel.TableAlias = tempItem.TableAlias;
                // Values from the mapping file replace the table's own settings. These include
                // PackageType and UpdateType, which later pick the updater in BCodeUpdate and the
                // SQL builder in BUpdateByXml.
                itemModel.TablePrimary = tempItem.TablePrimary;
                itemModel.FieldCollection = tempItem.FieldCollection;
                itemModel.PackageType = tempItem.PackageType;

                itemModel.LocalMark = tempItem.LocalMark;
                itemModel.LocalPrimary = tempItem.LocalPrimary;
                itemModel.LocalTableName = tempItem.LocalTableName;
                itemModel.LocalOneSignName = tempItem.LocalOneSignName;
                itemModel.LocalSortName = tempItem.LocalSortName;
                itemModel.UpdateType = tempItem.UpdateType;

                itemModel.ParentPrimary = tempItem.ParentPrimary;
                itemModel.LocalParentTableName = tempItem.LocalParentTableName;
                itemModel.LocalParentPrimary = tempItem.LocalParentPrimary;

                itemModel.MappingTableName = tempItem.MappingTableName;

                itemModel.LocalParentBizMark = tempItem.LocalParentBizMark;
                itemModel.LocalBizMark = tempItem.LocalBizMark;
            }
        }

        //开始更新.
        private Boolean SubBeginUpdateCode(MCodeTableCollection myCodeList)
        {
            m_LogManager.AddProccessLogContent(String.Format(Resources.H_456, m_AppConfig.AppTitle), LogStates.Info);

            //下载代码文件.
            CodeDownload codeDown = new CodeDownload(m_LogManager, m_AppConfig);
            // The download must finish first, because MappingFilePath is read from the downloader
            // afterwards.
            codeDown.Download(myCodeList);

            //映射.
            BCodeMappingManage mapping = new BCodeMappingManage();
            List<MCodeTable> tableList = mapping.ReadTableConfigList(codeDown.MappingFilePath);
            // Tables are synced before BeginUpdateCode, so the updaters see the mapped settings.
            SnycCodeTableCollection(ref myCodeList, tableList);

            //更新代码.
            Boolean isResult = m_CodeManager.BeginUpdateCode(myCodeList, false);
            return isResult;
        }

        #endregion
    }
}
