/*
 * Builds and checks document numbers for one module's numbering rule. A number is a rule prefix or
 * the module short name, then the current date as yyMMdd, then an optional module id or business
 * code, then a serial made of an optional letter prefix and zero-padded digits. Both
 * AutoUpdateLocalCode overloads, one for a model object and one for a DataRow, record the business
 * table and then, by creation type, check a typed number, issue a fresh one, or keep a
 * user-entered one if it fits the rule and is unused. The serial counter lives in m_MaxCode, which
 * GetMaxSerialNumber loads through LocalCodeManage; each issued number advances it, and when the
 * digits run out the letter prefix steps forward and counting restarts at 1. Candidates are
 * checked against the table with a SELECT until a free one is found, and SubmitMaxNo writes the
 * advanced counter back through BizEntityHelper once a path has loaded it.
 */
using System;
using System.Linq;
using System.Data;
using System.Text.RegularExpressions;
using BRIRITOR.Common;
using BRIRITOR.Monitoring;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.LocalCode;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.XmlEngine;
using BRIRITOR.Common.RuleEngine;
using BRIRITOR.BizComm.Storage;
using BRIRITOR.CysaRel.Forms.Properties;

namespace BRIRITOR.CysaRel.Forms.BizBills
{
    /// <summary>
    /// 业务单据编号...
    /// </summary>
    public sealed class BCreateNumber
    {
        /// <summary>
        /// Module id the rule is bound to. It is embedded in WithModule numbers and patterns, used
        /// to find the module's ShortName, and prefixes temporary codes.
        /// </summary>
        private string m_MouduleId;
        /// <summary>
        /// Table queried by JudgeLocalCodeExist. It is assigned only in the AutoUpdateLocalCode
        /// overloads, so existence checks depend on one of them having run first.
        /// </summary>
        private string m_BizTableName;
        /// <summary>
        /// Counter record loaded by GetMaxSerialNumber. MaxNumber holds the next serial to hand out
        /// and NumberPrefix the letter in front of the digits. SetMaxNoCache and
        /// ValidateModifyLocalCode set it to null when a user's number is below the stored maximum,
        /// and SubmitMaxNo then skips the write.
        /// </summary>
        private MMaxCodeNum m_MaxCode;
        /// <summary>
        /// Largest serial the current digit width can hold, from CreateCodeMaxNumber. A counter
        /// above it triggers ResetMaxCodeNumberConfig.
        /// </summary>
        private int m_MaxNumber ;
        /// <summary>
        /// Digit count of the serial part: NumberLength minus the letter prefix length. It drives
        /// zero padding, the regex quantifiers and the Substring calls that read a serial back out
        /// of a code.
        /// </summary>
        private int m_MaxNumberLen;

        /// <summary>
        /// 构造器.
        /// </summary>
        /// <param name="moduleId">把这个编号生成器"绑定"到指定的模块.</param>
        public BCreateNumber(string moduleId)
        {
            // A null or empty module id is rejected before any rule lookup.
            if (string.IsNullOrEmpty(moduleId))
                throw new CysaRelException(ExceptionType.Paramter, Resources.H_2158);

            m_MouduleId = moduleId;
            // Fetches the module's numbering rule. A missing rule throws below, so both
            // constructors leave CodeRuleConfig non-null, which every other method relies on.
            CodeRuleConfig = LocalCodeManage.GetCodeRule(moduleId);
            if (CodeRuleConfig == null)
            {
                string myTimeMsg = string.Format(Resources.H_2147, moduleId);
                throw new CysaRelException(myTimeMsg, ExceptionType.Runtime);
            }
            // TempStateId starts from the form-wide temp-save state and can be replaced through
            // the property. Together with StateFieldName it lets JudgeLocalCodeExist ignore
            // temp-saved rows.
            TempStateId = FormConfig.TempSaveStateId;
        }

        /// <summary>
        /// 构造器.
        /// </summary>
        /// <param name="sender">生成编号对应的模块规则属性.</param>
        public BCreateNumber(MUserCodeRule sender)
        {
            // Here the rule is passed in directly. It must carry a ModuleId because generated
            // numbers, patterns and the module lookup all use it.
            if (sender == null)
                throw new CysaRelException(ExceptionType.Paramter, Resources.H_2159);

            CodeRuleConfig = sender;
            if (string.IsNullOrEmpty(CodeRuleConfig.ModuleId))
                throw new CysaRelException(ExceptionType.Paramter, Resources.H_2189);

            m_MouduleId = CodeRuleConfig.ModuleId;
            TempStateId = FormConfig.TempSaveStateId;
        }

        /// <summary>
        /// 当前的自动编号规则.
        /// </summary>
        internal MUserCodeRule CodeRuleConfig { get; private set; }

        /// <summary>
        /// 当编辑状态定义为字符类型时使用.
        /// 在外部还需要验证手工编号文本合法性时使用.
        /// </summary>
        public StringValidateEventHandle OnValidateManualNumber { get; set; }

        /// <summary>
        /// 验证一个单据是否处于临时存储状态时使用.
        /// </summary>
        public ValidatedEventHandle OnValidateTempState { get; set; }

        /// <summary>
        /// 业务表关联,唯一主键标题,需要注意,当规则为根据业务键时,也要注意设置这个属性。
        /// </summary>
        public string BizIdTitle { get; set; }

        /// <summary>
        /// 是否处于临时存储状态编号格式...
        /// </summary>
        public string TempStateId { get; set; }

        /// <summary>
        /// 状态字段名称.
        /// </summary>
        public string StateFieldName { get; set; }

        /// <summary>
        /// 从缓存和数据库里对比时间和流水号,得到当前的最大流水号.
        /// </summary>
        /// <param name="bizCode">此单据号属于什么业务.当规则随业务而变时,需要把这个参数传进来.</param>
        /// <param name="targetMaxCode">比较参考的最大值,当编码格式内的流水号位数小于主视图的行数时,比较此参数不准;应当把此参数的值作为比较基准。</param>
        /// <returns></returns>
        private int GetMaxSerialNumber(string bizCode, int targetMaxCode = 0)
        {
            // Replaces m_MaxCode with the record LocalCodeManage returns for this rule and
            // business code, so later steps work on the fresh counter.
            m_MaxCode = LocalCodeManage.GetMaxCodeNum(CodeRuleConfig, bizCode);

            //考虑是当天第一张单据的情况...
            int bMaxNumber = Math.Max(CodeRuleConfig.StartNumber, m_MaxCode.MaxNumber);
            // The candidate is the largest of the rule's StartNumber, the stored next serial and
            // the caller's floor. For example, StartNumber 1, stored 15 and target 0 give 15.
            int theMaxNumber = Math.Max(bMaxNumber, targetMaxCode);

            //如果编码配置已顶格...就强制归零重新来了...
            m_MaxNumber = CreateCodeMaxNumber();
            // CreateCodeMaxNumber, called just above, also refreshes m_MaxNumberLen for the
            // current prefix. If the candidate no longer fits, the prefix advances and the result
            // falls back to max(StartNumber, 1), because the reset sets MaxNumber to 1;
            // targetMaxCode is not applied again.
            if (theMaxNumber > m_MaxNumber)
            {
                //重设"编码"配置,让流水号统一回归到最起始的号...
                ResetMaxCodeNumberConfig();
                theMaxNumber = Math.Max(CodeRuleConfig.StartNumber, m_MaxCode.MaxNumber);
            }
            return theMaxNumber;
        }

        /// <summary>
        /// 得到编号规则(依据前缀位数)能够产生的最大编号.
        /// </summary>
        /// <returns></returns>
        private int CreateCodeMaxNumber()
        {
            // Width left for digits. For example, NumberLength 6 with prefix "A" leaves 5.
            int theLen = CodeRuleConfig.NumberLength;
            if (!string.IsNullOrEmpty(m_MaxCode.NumberPrefix))
                theLen -= m_MaxCode.NumberPrefix.Length;

            //记录这个长度，后面用它...
            m_MaxNumberLen = theLen;

            // PadLeft pads "0" on the left with '9' up to theLen characters, so the last digit
            // stays 0: theLen 5 gives "99990" (99990), and theLen 1 or less leaves "0". A negative
            // theLen makes PadLeft throw, and theLen 10 or more gives a value above int.MaxValue,
            // so int.Parse throws OverflowException.
            string maxbyte = "0".PadLeft(theLen, '9');
            int maxNumber = int.Parse(maxbyte);
            return maxNumber;
        }

        /// <summary>
        /// 重设"编码"配置,让流水号统一回归到最起始的号...
        /// </summary>
        private void ResetMaxCodeNumberConfig()
        {
            // Only the first character of an existing prefix is used, so the prefix always ends up
            // as a single letter. Going from no prefix to "A" also shortens the digit width by
            // one.
            if (string.IsNullOrEmpty(m_MaxCode.NumberPrefix))
            {
                //如果还未设置前缀，就从'A'开始...
                m_MaxCode.NumberPrefix = "A";
            }
            else
            {
                //已存在前缀，则需要往后退一个字母...
                char lastChar = m_MaxCode.NumberPrefix[0];
                //如果字母是'Z'就表明前缀字母设置有问题...
                if (lastChar == 'Z')
                    throw new CysaRelException(Resources.H_2162, ExceptionType.System);

                // Moves to the next character code, for example 'B' to 'C'. 'Z' was refused above,
                // so the result stays within the uppercase letters when the prefix starts with
                // one.
                lastChar++;
                m_MaxCode.NumberPrefix = lastChar.ToString();
            }
            
            // Counting restarts at 1 under the new prefix, not at StartNumber. The recomputed
            // m_MaxNumber and m_MaxNumberLen reflect the new prefix length.
            m_MaxCode.MaxNumber = 1;
            m_MaxNumber = CreateCodeMaxNumber();
        }

        /// <summary>
        /// 按照编码规则，生成本地编号......
        /// </summary>
        /// <returns></returns>
        private string CreateLocalCodeByRule(string mySerialCode, string bizCode)
        {
            string retCode = string.Empty;
            // DateTime.Now is read at call time, so a template and a real number built on
            // different days differ in their date part.
            switch (CodeRuleConfig.CodeRuleType)
            {
                case CodeRuleTypes.Standard:
                    // Standard layout is CodePrefix, then yyMMdd, then the serial. For example,
                    // prefix "PO" and serial "A0007" give "PO", six date digits and "A0007".
                    retCode = string.Format("{0}{1:yyMMdd}{2}", CodeRuleConfig.CodePrefix, DateTime.Now, mySerialCode);
                    break;
                case CodeRuleTypes.WithModule:
                    // WithModule inserts the module id between the date and the serial.
                    retCode = string.Format("{0}{1:yyMMdd}{2}{3}", CodeRuleConfig.CodePrefix, DateTime.Now, m_MouduleId, mySerialCode);
                    break;
                case CodeRuleTypes.WithTypeAndBizNo:
                    // WithTypeAndBizNo takes the module's ShortName from the user's module list in
                    // place of CodePrefix, and puts the business code before the serial.
                    MModuleDefine myModule = UserPersonalize.ModuleCollection.Find(sub => sub.ModuleId == m_MouduleId);
                    if (myModule == null)
                        throw new CysaRelException(string.Format(Resources.H_2148, m_MouduleId), ExceptionType.Runtime);

                    retCode = string.Format("{0}{1:yyMMdd}{2}{3}", myModule.ShortName, DateTime.Now, bizCode, mySerialCode);
                    break;
                // Any other rule type has no automatic layout and throws; this includes Manual.
                default:
                    throw new CysaRelException(Resources.H_2152
                          , ExceptionType.UIShow);
            }
            return retCode;
        }

        /// <summary>
        /// 生成指定条件的编号...
        /// </summary>
        /// <param name="isTemplateCode">是否生成显示给用户自动生成固定规则的编码--用于用户默认显示输入框.</param>
        /// <param name="bizId">业务编码,当对应"CodeRuleTypes.WithTypeAndBizNo"时,这个参数必须提供.</param>
        /// <param name="isReReadMaxCode">是否重新对比旧数据,当需要生成新编码时才有效...</param>
        /// <returns></returns>
        private string CreateLocalCode(bool isTemplateCode, string bizId, bool isReReadMaxCode)
        {
            // The business code is part of WithTypeAndBizNo numbers, so it is required before any
            // counter is read.
            if (CodeRuleConfig.CodeRuleType == CodeRuleTypes.WithTypeAndBizNo
                && string.IsNullOrEmpty(bizId))
                throw new CysaRelException(ExceptionType.Paramter, Resources.H_2157);

            string resultCode = string.Empty;
            string stringNumberDetailed;

            // Template mode only refreshes the counter and fills the H_2146 resource with the
            // prefix and digit width. It consumes no serial.
            if (isTemplateCode)
            {
                GetMaxSerialNumber(bizId);
                stringNumberDetailed = string.Format(Resources.H_2146, m_MaxCode.NumberPrefix, m_MaxNumberLen);
            }
            else
            {
                //最大流水号...
                int myMaxNumber = 0;
                // Rereading reloads the counter from storage. Otherwise the cached m_MaxCode from
                // an earlier call is reused, so this branch needs a previous call to have loaded
                // it; CreateLocalCodeByLoop uses this to step through candidates.
                if (isReReadMaxCode)
                    myMaxNumber = GetMaxSerialNumber(bizId);
                else
                {
                    //对比最大号,超过范围，则重新归零...
                    if (m_MaxCode.MaxNumber > m_MaxNumber)
                        ResetMaxCodeNumberConfig();

                    // After a reset in the line above, this is 1 rather than StartNumber.
                    myMaxNumber = m_MaxCode.MaxNumber;
                }

                // The serial text is the letter prefix plus the number zero-padded to
                // m_MaxNumberLen. For example, prefix "A", width 4 and number 7 give "A0007".
                stringNumberDetailed = m_MaxCode.NumberPrefix + myMaxNumber.ToString("D" + m_MaxNumberLen);
                // The counter now holds the next number to issue. It reaches storage only when
                // SubmitMaxNo runs.
                m_MaxCode.MaxNumber = myMaxNumber + 1;
            }
            resultCode = CreateLocalCodeByRule(stringNumberDetailed, bizId);
            return resultCode;
        }

        /// <summary>
        /// 本地编号验收...
        /// </summary>
        private void ValidateBillCodeOfManual(IModelOperate bizModel
                    , string localCodeAttributeName, string localCodeTitle)
        {
            // A new record is always checked. An existing one is checked only when its code
            // differs from the original value, so an untouched code is not reported as a duplicate
            // of itself.
            bool hasChanged = false;
            string thecode = bizModel.ModelInstance.GetAttributeValue(localCodeAttributeName) as string;
            if (bizModel.ModelInstance.State == RecordStates.Add)
            {
                hasChanged = true;
            }
            else
            {
                string orginalCode = bizModel.ModelInstance.GetOriginalAttributeValue(localCodeAttributeName) as string;
                if (thecode != orginalCode)
                    hasChanged = true;
            }

            if (!hasChanged)
                return;

            // The attribute must map to a column, because the duplicate check queries by column
            // name.
            string codeFieldName = bizModel.ModelInstance.GetFieldName(localCodeAttributeName);
            if (string.IsNullOrEmpty(codeFieldName))
                throw new CysaRelException(string.Format(Resources.H_2149, localCodeAttributeName), ExceptionType.Runtime);

            string myHappenning = string.Empty;
            // The format is checked first, then the table is searched for the same code. An empty
            // bizId is passed, so only rules that do not need a business code can pass here.
            bool isJustRule = ValidateLocalCode(thecode, localCodeTitle, string.Empty, out myHappenning);
            if (!isJustRule)
                throw new CysaRelException(myHappenning, ExceptionType.UIShow);

            bool isRepeated = JudgeLocalCodeExist(thecode, codeFieldName);
            if (isRepeated)
                throw new CysaRelException(string.Format(Resources.H_2048, localCodeTitle, thecode), ExceptionType.UIShow);
        }

        /// <summary>
        /// 本地编号验收...
        /// </summary>
        private void UpdateBillCodeOfAuto(IModelOperate bizModel
                , string localCodeAttributeName, string bizIdAttributeName)
        {
            // Existing records keep their number unless OnValidateTempState reports a temp-saved
            // document; in that case a generated number replaces the current one. Records in any
            // other state are left alone.
            RecordStates srdStates = bizModel.ModelInstance.State;
            if (srdStates == RecordStates.Modify)
            {
                bool isTemp = false;
                if (OnValidateTempState != null)
                    isTemp = OnValidateTempState.Invoke();

                if (!isTemp)
                    return;
            }
            else if (srdStates != RecordStates.Add)
                return;

            string bizId = string.Empty;
            // The business code is read from the model only for WithTypeAndBizNo rules.
            if (CodeRuleConfig.CodeRuleType == CodeRuleTypes.WithTypeAndBizNo)
            {
                if (string.IsNullOrEmpty(bizIdAttributeName))
                    throw new CysaRelException(ExceptionType.Paramter, Resources.H_2150);
                bizId = bizModel.ModelInstance.GetAttributeValue(bizIdAttributeName) as string;
            }

            string codeFieldName = bizModel.ModelInstance.GetFieldName(localCodeAttributeName);
            // Any earlier value in the attribute is overwritten by the first generated number not
            // found in the table.
            string theValue = CreateLocalCodeByLoop(codeFieldName, bizId);

            bizModel.ModelInstance.SetAttributeValue(localCodeAttributeName, theValue);
        }

        /// <summary>
        /// 半自动编号.
        /// </summary>
        private void UpdateBillCodeOfSemiAuto(IModelOperate bizModel, CodeCreateTypes codeCreateType
                            , string localCodeAttributeName, string localCodeTitle, string bizIdAttributeName)
        {
            string bizId = string.Empty;
            if (CodeRuleConfig.CodeRuleType == CodeRuleTypes.WithTypeAndBizNo)
            {
                if (string.IsNullOrEmpty(bizIdAttributeName))
                    throw new CysaRelException(ExceptionType.Paramter, Resources.H_2150);
                bizId = bizModel.ModelInstance.GetAttributeValue(bizIdAttributeName) as string;
            }

            string localCode = bizModel.ModelInstance.GetAttributeValue(localCodeAttributeName) as string;

            //表示当前状态为临时存储...
            bool isTempSave = false;
            // Temp-saved documents take the same branch as new ones below, so their number is
            // regenerated or rechecked.
            if (OnValidateTempState != null)
                isTempSave = OnValidateTempState.Invoke();

            string codeFieldName = bizModel.ModelInstance.GetFieldName(localCodeAttributeName);
            if (string.IsNullOrEmpty(codeFieldName))
                throw new CysaRelException(string.Format(Resources.H_2149, localCodeAttributeName), ExceptionType.Runtime);

            // For new or temp-saved records the template is rebuilt for comparison.
            // CreateLocalCode(true, ...) also reloads m_MaxCode as a side effect.
            if (bizModel.ModelInstance.State == RecordStates.Add || isTempSave)
            {
                //达到这种情况的原因：自动生成的单号，未被使用，不受影响...
                string currentTemplate = CreateLocalCode(true, bizId);
                // A value equal to the H_2134 resource or to the current template is replaced by a
                // generated number. Any other value is regenerated for temp-saved records, or else
                // checked and kept by AutoCreateNewLocalCode if it fits and is unused.
                if (localCode == Properties.Resources.H_2134 || localCode == currentTemplate)
                {
                    localCode = CreateLocalCodeByLoop(codeFieldName, bizId);
                }
                else
                {
                    //已自动生成单号...
                    if (isTempSave)
                        localCode = CreateLocalCodeByLoop(codeFieldName, bizId);
                    else
                        localCode = AutoCreateNewLocalCode(localCode, codeFieldName, localCodeTitle, bizId);
                }
                // The chosen number is written back to the model in every branch of this case.
                bizModel.ModelInstance.SetAttributeValue(localCodeAttributeName, localCode);
            }
            else if (bizModel.ModelInstance.State == RecordStates.Modify)
            {
                // For modified records only a changed code is checked; ValidateModifyLocalCode
                // also adjusts the counter.
                string orginalCode = bizModel.ModelInstance.GetOriginalAttributeValue(localCodeAttributeName) as string;
                if (localCode != orginalCode)
                    ValidateModifyLocalCode(localCode, codeFieldName, localCodeTitle, bizId, orginalCode);
            }
        }

        /// <summary>
        /// 按规则循环生成一个标准的编号...
        /// 有时候，按原规则算出来的编码是存在的，因为临时存储等的因素，再加一就可以不重复了...
        /// </summary>
        private string CreateLocalCodeByLoop(string myLocalCodeFieldName, string bizId)
        {
            // The first candidate rereads the counter. Each later candidate reuses the cached
            // counter, which the previous call advanced by one, so candidates run for example
            // A0015, A0016 and so on. The loop stops when the table has no such code, or when
            // ResetMaxCodeNumberConfig throws past 'Z'. Each candidate costs one database query.
            string txtOutPut = CreateLocalCode(false, bizId);
            while (true)
            {
                bool isExist = JudgeLocalCodeExist(txtOutPut, myLocalCodeFieldName);
                if (!isExist)
                    break;

                txtOutPut = CreateLocalCode(false, bizId, false);
            }
            return txtOutPut;
        }

        /// <summary>
        /// 本地编号验收...
        /// </summary>
        private void ValidateBillCodeOfManual(DataRow myRow
                    , string localCodeFieldName, string localCodeTitle)
        {
            bool hasChanged = false;
            string thecode = myRow[localCodeFieldName] as string;
            // Added rows are handled first because an Added row has no Original version, and
            // reading that version would throw.
            if (myRow.RowState == DataRowState.Added)
            {
                hasChanged = true;
            }
            else
            {
                // ToString maps a DBNull original to an empty string. The current value is read
                // with as string and becomes null for DBNull, so the two compare as different.
                string orginalCode = myRow[localCodeFieldName, DataRowVersion.Original].ToString();
                if (thecode != orginalCode)
                    hasChanged = true;
            }

            if (!hasChanged)
                return;

            string myHappenning = string.Empty;
            bool isJustRule = ValidateLocalCode(thecode, localCodeTitle, string.Empty, out myHappenning);
            if (!isJustRule)
                throw new CysaRelException(myHappenning, ExceptionType.UIShow);

            // The lookup uses the field name directly as the column.
            bool isRepeated = JudgeLocalCodeExist(thecode, localCodeFieldName);
            if (isRepeated)
                throw new CysaRelException(string.Format(Resources.H_2048, localCodeTitle, thecode), ExceptionType.UIShow);
        }

        /// <summary>
        /// 本地编号验收...
        /// </summary>
        private void UpdateBillCodeOfAuto(DataRow myRow
                , string localCodeFieldName, string bizIdFieldName)
        {
            // Unchanged rows are treated like Modified ones: they get a new number only when
            // OnValidateTempState returns true. Deleted and Detached rows are skipped.
            if (myRow.RowState == DataRowState.Modified
                || myRow.RowState == DataRowState.Unchanged)
            {
                bool isTemp = false;
                if (OnValidateTempState != null)
                    isTemp = OnValidateTempState.Invoke();

                if (!isTemp)
                    return;
            }
            else if (myRow.RowState != DataRowState.Added)
                return;

            string bizId = string.Empty;
            if (CodeRuleConfig.CodeRuleType == CodeRuleTypes.WithTypeAndBizNo)
            {
                if (string.IsNullOrEmpty(bizIdFieldName))
                    throw new CysaRelException(ExceptionType.Paramter, Resources.H_2151);
                // A DBNull business code becomes null through the as cast, and CreateLocalCode
                // then throws for the missing business code.
                bizId = myRow[bizIdFieldName] as string;
            }
            string theValue = CreateLocalCodeByLoop(localCodeFieldName, bizId);

            // The generated number is written straight into the row.
            myRow[localCodeFieldName] = theValue;
        }

        /// <summary>
        /// 半自动编号.
        /// </summary>
        private void UpdateBillCodeOfSemiAuto(DataRow myRow, CodeCreateTypes codeCreateType
                            , string localCodeFieldName, string localCodeTitle, string bizIdFieldName)
        {
            string bizId = string.Empty;
            if (CodeRuleConfig.CodeRuleType == CodeRuleTypes.WithTypeAndBizNo)
            {
                if (string.IsNullOrEmpty(bizIdFieldName))
                    throw new CysaRelException(ExceptionType.Paramter, Resources.H_2151);
                bizId = myRow[bizIdFieldName] as string;
            }
            string localCode = myRow[localCodeFieldName] as string;

            //表示当前状态为临时存储...
            bool isTempSave = false;
            if (OnValidateTempState != null)
                isTempSave = OnValidateTempState.Invoke();

            // This follows the same decision as the model overload. The H_2134 check and the
            // template comparison choose between a fresh number and checking the user's own.
            if (myRow.RowState == DataRowState.Added || isTempSave)
            {
                //达到这种情况的原因：自动生成的单号，未被使用，不受影响...
                string currentTemplate = CreateLocalCode(true, bizId);
                if (localCode == Properties.Resources.H_2134 || localCode == currentTemplate)
                {
                    localCode = CreateLocalCodeByLoop(localCodeFieldName, bizId);
                }
                else
                {
                    //已自动生成单号...
                    if (isTempSave)
                        localCode = CreateLocalCodeByLoop(localCodeFieldName, bizId);
                    else
                        localCode = AutoCreateNewLocalCode(localCode, localCodeFieldName, localCodeTitle, bizId);
                }
                myRow[localCodeFieldName] = localCode;
            }
            else if (myRow.RowState == DataRowState.Modified
                || myRow.RowState == DataRowState.Unchanged)
            {
                // Reached only for Modified or Unchanged rows, which both have an Original version
                // to read.
                string orginalCode = myRow[localCodeFieldName, DataRowVersion.Original].ToString();
                if (localCode != orginalCode)
                    ValidateModifyLocalCode(localCode, localCodeFieldName, localCodeTitle, bizId, orginalCode);
            }
        }

        /// <summary>
        /// 是否已经存在此编号...
        /// </summary>
        /// <param name="localCode"></param>
        /// <returns></returns>
        private bool JudgeLocalCodeExist(string localCode, string codeFieldName)
        {
            // Single quotes are doubled so the value stays inside the SQL string literal; for
            // example "AB'C" becomes "AB''C". Table and column names are inserted as given.
            string safeCode = localCode == null ? null : localCode.Replace("'", "''");
            string mysql = string.Empty;
            // When both TempStateId and StateFieldName are set, rows in the temp-save state are
            // left out, so they never count as existing.
            if (string.IsNullOrEmpty(TempStateId) || string.IsNullOrEmpty(StateFieldName))
                mysql = string.Format("SELECT 1 FROM {0} WHERE {1}='{2}'", m_BizTableName, codeFieldName, safeCode);
            else
                mysql = string.Format("SELECT 1 FROM {0} WHERE {1}='{2}' AND {3}<>'{4}'"
                                , m_BizTableName, codeFieldName, safeCode, StateFieldName, TempStateId.Replace("'", "''"));

            // Any non-null result counts as an existing code.
            object r = DataAccess.BizEntityHelper.DbHelper.GetObject(mysql);
            if (r == null)
                return false;
            else
                return true;
        }

        /// <summary>
        /// 重新给单据设定编号，返回一个已验证的有效编号...
        /// </summary>
        /// <param name="sourceCode"></param>
        /// <param name="codeFieldName"></param>
        /// <returns></returns>
        private string AutoCreateNewLocalCode(string sourceCode, string codeFieldName, string codeTitle, string bizId)
        {
            string happened;
            // A user-entered number must match the rule first. A failure carries the explanation
            // built by ValidateLocalCode.
            bool isJustRule = ValidateLocalCode(sourceCode, codeTitle, bizId, out happened);
            if (!isJustRule)
                throw new CysaRelException(happened, ExceptionType.UIShow);

            //检查当前编号是否已被使用...
            bool isRepeated = JudgeLocalCodeExist(sourceCode, codeFieldName);
            // An unused number is kept, and SetMaxNoCache moves the counter past it when it is at
            // or above the stored maximum.
            if (!isRepeated)
            {
                //不重复说明是最大的号...
                SetMaxNoCache(sourceCode, bizId);
                return sourceCode;
            }
            else
            {
                // Manual rules cannot swap in a generated number, so a duplicate is an error.
                // Other rules replace it with the next free generated number.
                if (CodeRuleConfig.CodeRuleType == CodeRuleTypes.Manual)
                    throw new CysaRelException(string.Format(Resources.H_2048, codeTitle, sourceCode), ExceptionType.UIShow);

                //重复说明现在的编码不是最大的...
                sourceCode = CreateLocalCodeByLoop(codeFieldName, bizId);
                return sourceCode;
            }
        }

        /// <summary>
        /// 修改本地编码...
        /// </summary>
        /// <param name="sourceCode"></param>
        /// <param name="codeFieldName"></param>
        /// <param name="myOriginalCode"></param>
        private void ValidateModifyLocalCode(string sourceCode, string codeFieldName, string codeTitle, string bizId, string myOriginalCode)
        {
            string happened;
            // The changed code must match the rule and must not already exist before the counter
            // is touched.
            bool isJustRule = ValidateLocalCode(sourceCode, codeTitle, bizId, out happened);
            if (!isJustRule)
                throw new CysaRelException(happened, ExceptionType.UIShow);

            //检查修改后的编号是否已被使用...
            bool isRepeated = JudgeLocalCodeExist(sourceCode, codeFieldName);
            if (isRepeated)
                throw new CysaRelException(string.Format(Resources.H_2048, codeTitle, sourceCode), ExceptionType.UIShow);

            // The serial is the last m_MaxNumberLen characters, which the rule pattern requires to
            // be digits. For example, width 4 and a code ending in "A0020" give 20.
            string serialNumber = sourceCode.Substring(sourceCode.Length - m_MaxNumberLen, m_MaxNumberLen);
            int maxValue = int.Parse(serialNumber);

            // Reloads the counter; the return value is the next serial the store would issue. A
            // new serial at or above it moves the counter to serial + 1, so 20 against 15 gives
            // 21.
            int dbMaxNumber = GetMaxSerialNumber(bizId);

            //是否不小于当初数据库的该前缀的最大号...
            bool isNewMax = maxValue >= dbMaxNumber;

            //表示大于等于当初数据库时...
            if (isNewMax)
                m_MaxCode.MaxNumber = maxValue + 1;
            else
            {
                // Example: the store would issue 15 and the code changes from ...0014 to ...0009.
                // Since 9 is below 15 and the original serial 14 plus 1 equals 15, the counter
                // drops to 14 so that number can be issued again. If the original was not the last
                // number issued, m_MaxCode is cleared and SubmitMaxNo writes nothing.
                string sNumber = myOriginalCode.Substring(myOriginalCode.Length - m_MaxNumberLen, m_MaxNumberLen);
                int bisNumber = int.Parse(sNumber);
                bool isLastest = (dbMaxNumber == bisNumber + 1);

                //原编号是当初数据库的最大编码时,回退流水号...
                if (isLastest)
                    m_MaxCode.MaxNumber -= 1;
                else
                    m_MaxCode = null;
            }
        }

        /// <summary>
        /// 预留最大的号主要是为了重复生成编号，满足性能需要...
        /// </summary>
        /// <param name="localCode"></param>
        /// <param name="bizId"></param>
        private void SetMaxNoCache(string localCode, string bizId)
        {
            // Reads the serial the same way as ValidateModifyLocalCode: the last m_MaxNumberLen
            // characters parsed as an integer.
            string serialNumber = localCode.Substring(localCode.Length - m_MaxNumberLen, m_MaxNumberLen);
            int maxValue = int.Parse(serialNumber);

            // A number at or above the stored next serial moves the counter past it, so 20 against
            // 15 gives 21. A lower number clears m_MaxCode, so SubmitMaxNo leaves the stored
            // counter alone.
            int dbMaxNumber = GetMaxSerialNumber(bizId);

            //是否不小于当初数据库的该前缀的最大号...
            bool isNewMax = maxValue >= dbMaxNumber;

            //表示大于等于当初数据库时...
            if (isNewMax)
                m_MaxCode.MaxNumber = maxValue + 1;
            else
                m_MaxCode = null;
        }

        /// <summary>
        /// 手工规则下验证编号文本的合法性.
        /// </summary>
        /// <param name="localCode"></param>
        /// <returns></returns>
        private bool ValidateLocalCodeOfManual(string localCode, string codeTitle, out string exceInfo)
        {
            exceInfo = string.Empty;
            // A code equal to the H_2134 resource is refused. This is the same value the
            // semi-automatic paths replace with a generated number.
            if (localCode == Properties.Resources.H_2134)
            {
                exceInfo = string.Format(Resources.H_2153, codeTitle);
                return false;
            }

            // Single quotes and semicolons are refused outright, with the same message as above.
            int stringIndex = localCode.IndexOfAny(new char[2] { '\'', ';' });
            if (stringIndex >= 0)
            {
                exceInfo = string.Format(Resources.H_2153, codeTitle);
                return false;
            }

            bool retvalue = true;
            // The optional OnValidateManualNumber callback decides the result and supplies its own
            // message. Without it, the code passes.
            if (OnValidateManualNumber != null)
            {
                retvalue = OnValidateManualNumber.Invoke(localCode, out exceInfo);
            }
            return retvalue;
        }

        /// <summary>
        /// 创建出编号验收不合格时，对于编号规则的提示...
        /// </summary>
        /// <param name="localCode"></param>
        /// <param name="myModule"></param>
        /// <returns></returns>
        private string CreateValidateExceptionInfo(string localCode, string codeTitle, string bizId, MModuleDefine myModule)
        {
            string retInfo = string.Empty;
            string numberPrefix = string.Empty;
            // The letter prefix, followed by the H_2135 resource, goes into the message only when
            // a counter is loaded and has a prefix.
            if (m_MaxCode != null && !string.IsNullOrEmpty(m_MaxCode.NumberPrefix))
                numberPrefix = m_MaxCode.NumberPrefix + Resources.H_2135;

            // Each rule type fills its own message template with the parts of a valid code. Types
            // without a case, Manual among them, return an empty string.
            switch (CodeRuleConfig.CodeRuleType)
            {
                case CodeRuleTypes.Standard:
                    retInfo = string.Format(Resources.H_2154, codeTitle, localCode, CodeRuleConfig.CodePrefix
                        , numberPrefix, m_MaxNumberLen);
                    break;
                case CodeRuleTypes.WithModule:
                    retInfo = string.Format(Resources.H_2155, codeTitle, localCode, CodeRuleConfig.CodePrefix
                        , m_MouduleId, numberPrefix, m_MaxNumberLen);
                    break;
                case CodeRuleTypes.WithTypeAndBizNo:
                    // BizIdTitle, when set, replaces the default H_2163 label for the business
                    // code.
                    string titlebizid = Resources.H_2163;
                    if (!string.IsNullOrEmpty(BizIdTitle))
                        titlebizid = BizIdTitle;

                    // myModule is non-null here, because ValidateLocalCode, the only caller,
                    // throws earlier for this rule when the module is missing.
                    retInfo = string.Format(Resources.H_2156, codeTitle, localCode, myModule.ShortName
                        , DateTime.Now, titlebizid, numberPrefix, m_MaxNumberLen);
                    break;
            }
            return retInfo;
        }

        /// <summary>
        /// 创建最大流水的规则表达式与规则详情提示...
        /// </summary>
        /// <param name="bizId"></param>
        /// <returns></returns>
        private string CreateMaxNubmerValiateText(string bizId)
        {
            // Loads the counter on first use so the prefix and m_MaxNumberLen are known.
            if (m_MaxCode == null)
                GetMaxSerialNumber(bizId);

            string numberOldText = string.Empty;
            // Example: prefix "A" with width 5 gives "A[0-9]{5}", and no prefix gives "[0-9]{5}".
            if (string.IsNullOrEmpty(m_MaxCode.NumberPrefix))
                numberOldText = "[0-9]{" + m_MaxNumberLen.ToString() + "}";
            else
            {
                numberOldText = m_MaxCode.NumberPrefix + "[0-9]{" + m_MaxNumberLen.ToString() + "}";
            }
            return numberOldText;
        }

        /// <summary>
        /// 生成明细表模版用的临时编号...
        /// </summary>
        /// <returns></returns>
        public string CreateTempLocalCode()
        {
            //业务编号都是作为前缀存在一起作为业务编码存储，所以临时编号也要使用模块id作为前缀...
            string retValue = m_MouduleId + DateTime.Now.ToString("yyMMddHHmmssff") + Guid.NewGuid().ToString("N").Substring(15);
            // The value is the module id, 14 timestamp digits (yyMMddHHmmssff) and the last 17 of
            // the GUID's 32 hex digits. It does not follow the rule layout and touches no counter.
            return retValue;
        }

        /// <summary>
        /// 生成指定条件的编号...
        /// </summary>
        /// <param name="isTemplateCode">是否生成显示给用户自动生成固定规则的编码--用于用户默认显示输入框.</param>
        /// <param name="bizId">业务编码,当对应"CodeRuleTypes.WithTypeAndBizNo"时,这个参数必须提供.</param>
        /// <returns></returns>
        public string CreateLocalCode(bool isTemplateCode, string bizId)
        {
            // Public calls always reread the counter first. A non-template call advances the
            // in-memory counter without checking the table for duplicates.
            string resultCode = CreateLocalCode(isTemplateCode, bizId, true);
            return resultCode;
        }

        /// <summary>
        /// 验证一个本地编号是否符合规范，如果(手工规则下)有额外的规范验证则由内部指派验证...
        /// </summary>
        /// <param name="localCode"></param>
        /// <param name="bizId">业务种类标识.</param>
        /// <returns></returns>
        public bool ValidateLocalCode(string localCode, string bizId)
        {
            string exceInfo;
            // Same as the full overload with an empty title; the failure message is discarded.
            bool isPass = ValidateLocalCode(localCode, string.Empty, bizId, out exceInfo);
            return isPass;
        }

        /// <summary>
        /// 验证一个本地编号是否符合规范，如果(手工规则下)有额外的规范验证则由内部指派验证...
        /// </summary>
        /// <param name="localCode">被验证的路径编号.</param>
        /// <param name="bizId">业务种类标识.</param>
        /// <param name="exceInfo">验证生成的异常描述</param>
        public bool ValidateLocalCode(string localCode, string codeTitle, string bizId, out string exceInfo)
        {
            exceInfo = string.Empty;
            // Null or empty codes fail and leave exceInfo empty.
            if (string.IsNullOrEmpty(localCode))
                return false;

            bool retValue = true;
            // Manual rules run the character and callback checks first. The switch below has no
            // Manual case, so ruleRegExp stays empty, and Regex.IsMatch with an empty pattern
            // matches any string, which leaves those checks as the only ones.
            if (CodeRuleConfig.CodeRuleType == CodeRuleTypes.Manual)
            {
                retValue = ValidateLocalCodeOfManual(localCode, codeTitle, out exceInfo);
                if (!retValue)
                    return false;
            }

            //验证编码规范的正则表达式...
            string ruleRegExp = string.Empty;

            //固定编号后面的数字流水号...
            string serialNumberRegExp = @"[0-9]{" + m_MaxNumberLen.ToString() + "}";

            //最大流水号的规则表达式与规则详情...
            string maxNumberRegExp = CreateMaxNubmerValiateText(bizId);

            //用于检查业务种类限制时提示...
            MModuleDefine myModule = null;

            //根据不同规则类型创建不同的验证表达式...
            switch (CodeRuleConfig.CodeRuleType)
            {
                // The Standard pattern is CodePrefix, then m_MaxNumberLen digits, then the letter
                // prefix and m_MaxNumberLen digits. For example, CodePrefix "PO", prefix "A" and
                // width 4 give ^PO[0-9]{4}A[0-9]{4}$.
                case CodeRuleTypes.Standard:
                    ruleRegExp = string.Format(@"^{0}{1}{2}$"
                                    , CodeRuleConfig.CodePrefix, serialNumberRegExp, maxNumberRegExp);
                    break;
                case CodeRuleTypes.WithModule:
                    // WithModule puts the module id after the first digit run, just as
                    // CreateLocalCodeByRule puts it after the date.
                    ruleRegExp = string.Format(@"^{0}{1}{2}{3}$"
                                    , CodeRuleConfig.CodePrefix, serialNumberRegExp, m_MouduleId, maxNumberRegExp);
                    break;
                case CodeRuleTypes.WithTypeAndBizNo:
                    // WithTypeAndBizNo needs the module's ShortName and a business code, and
                    // throws if either is missing; the business code enters the pattern as given.
                    myModule = UserPersonalize.ModuleCollection?.Find(sub => sub.ModuleId == m_MouduleId);
                    if (myModule == null)
                        throw new CysaRelException(string.Format(Resources.H_2148, m_MouduleId), ExceptionType.Runtime);
            
                    if (string.IsNullOrEmpty(bizId))
                        throw new CysaRelException(ExceptionType.Paramter, Resources.H_2157);

                    //这里的bizId不需要正则特殊符合的额外处理....
                    ruleRegExp = string.Format(@"^{0}{1}{2}{3}$"
                                    , myModule.ShortName, serialNumberRegExp, bizId, maxNumberRegExp);
                    break;
            }

            //生成验证结果...
            retValue = Regex.IsMatch(localCode, ruleRegExp);
            // Only a failed match builds the explanatory message. On a pass, exceInfo stays empty
            // or keeps whatever the manual callback set.
            if (!retValue)
                //通过对比,判断是那些不符合编号规则...
                exceInfo = CreateValidateExceptionInfo(localCode, codeTitle, bizId, myModule);

            return retValue;
        }

        /// <summary>
        /// 输入一个bizModel，进行编号的验证和更新...
        /// </summary>
        /// <param name="bizModel"></param>
        /// <param name="localCodeAttributeName"></param>
        public void AutoUpdateLocalCode(IModelOperate bizModel, CodeCreateTypes codeCreateType
                            , string localCodeAttributeName, string localCodeTitle, string bizIdAttributeName)
        {
            // The model, the attribute name and the title are required; the title appears in every
            // message shown to the user.
            if (bizModel == null)
                throw new CysaRelException(ExceptionType.Paramter, Resources.H_2160);

            if (string.IsNullOrEmpty(localCodeAttributeName))
                throw new CysaRelException(ExceptionType.Paramter, Resources.H_2161);

            if (string.IsNullOrEmpty(localCodeTitle))
                throw new CysaRelException(ExceptionType.Paramter, Resources.H_2187);

            // A model that IsNeedUpdate reports as not needing an update is left untouched.
            bool isModifyOp = bizModel.ModelInstance.IsNeedUpdate();
            if (!isModifyOp)
                return;

            // The table name must be set before any path below runs JudgeLocalCodeExist.
            m_BizTableName = bizModel.ModelInstance.GetTableName();

            //如果规则是手工输入(这是一种强制)...
            if (CodeRuleConfig.CodeRuleType == CodeRuleTypes.Manual)
                codeCreateType = CodeCreateTypes.Manual;

            // A Manual rule has already forced the Manual path here, whatever the caller asked.
            // None does nothing, Manual only checks, Auto generates for new or temp-saved records,
            // and SemiAuto generates a number or keeps the user's.
            switch (codeCreateType)
            {
                case CodeCreateTypes.None:
                    //手工输入(新增和修改时,都当做正常数据验证)...
                    break;
                case CodeCreateTypes.Manual:
                    ValidateBillCodeOfManual(bizModel, localCodeAttributeName, localCodeTitle);
                    break;
                case CodeCreateTypes.Auto:
                    UpdateBillCodeOfAuto(bizModel, localCodeAttributeName, bizIdAttributeName);
                    break;
                case CodeCreateTypes.SemiAuto:
                    UpdateBillCodeOfSemiAuto(bizModel, codeCreateType
                                    , localCodeAttributeName, localCodeTitle, bizIdAttributeName);
                    break;
            }
        }

        /// <summary>
        /// 输入的是一个DataTable的行，进行编号的验证和更新...
        /// </summary>
        /// <param name="mainRow"></param>
        public void AutoUpdateLocalCode(DataRow mainRow, CodeCreateTypes codeCreateType
                    , string localCodeFieldName, string localCodeTitle, string bizIdFieldName)
        {
            // Unlike the model overload there is no update check here; each path below looks at
            // the row state itself.
            if (mainRow == null)
                throw new CysaRelException(ExceptionType.Paramter, Resources.H_2160);

            if (string.IsNullOrEmpty(localCodeFieldName))
                throw new CysaRelException(ExceptionType.Paramter, Resources.H_2161);

            if (string.IsNullOrEmpty(localCodeTitle))
                throw new CysaRelException(ExceptionType.Paramter, Resources.H_2187);

            // The DataTable's TableName becomes the table in the existence query, so an empty name
            // is rejected.
            m_BizTableName = mainRow.Table.TableName;
            if (string.IsNullOrEmpty(m_BizTableName))
                throw new CysaRelException(ExceptionType.Paramter, Resources.H_2188);

            //如果规则是手工输入(这是一种强制)...
            if (CodeRuleConfig.CodeRuleType == CodeRuleTypes.Manual)
                codeCreateType = CodeCreateTypes.Manual;

            switch (codeCreateType)
            {
                case CodeCreateTypes.None:
                    //手工输入(新增和修改时,都当做正常数据验证)...
                    break;
                case CodeCreateTypes.Manual:
                    ValidateBillCodeOfManual(mainRow, localCodeFieldName, localCodeTitle);
                    break;
                case CodeCreateTypes.Auto:
                    UpdateBillCodeOfAuto(mainRow, localCodeFieldName, bizIdFieldName);
                    break;
                case CodeCreateTypes.SemiAuto:
                    UpdateBillCodeOfSemiAuto(mainRow, codeCreateType
                                    , localCodeFieldName, localCodeTitle, bizIdFieldName);
                    break;
            }
        }

        /// <summary>
        /// 当生成新编码之后,在单据保存时使用,保存计算的新的编码流水号之结构...
        /// </summary>
        public void SubmitMaxNo()
        {
            // Nothing is written when no counter is loaded, when a lower user number has cleared
            // it, or under a Manual rule. Otherwise the in-memory counter, already moved past the
            // last issued number, is saved.
            if (m_MaxCode == null || CodeRuleConfig.CodeRuleType == CodeRuleTypes.Manual)
                return;

            //更新生成的编号信息...
            DataAccess.BizEntityHelper.UpdateModel(m_MaxCode);
        }
    }
}
