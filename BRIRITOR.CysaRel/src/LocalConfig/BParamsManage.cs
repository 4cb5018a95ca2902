/*
 * Reads, writes and deletes named parameters in two stores: business parameters through
 * DataAccess.BizEntityHelper and local ones through DataAccess.LocalConfigHelper. Values are
 * RC4-encrypted before saving and decrypted after reading. For business parameters this is chosen
 * per call; for local ones it always happens. Each getter can seed a missing parameter with a
 * non-empty default, and each updater taking an ID inserts the row when none exists. Every method
 * throws CysaRelException for a null or empty ID or model before reaching the store.
 */
namespace BRIRITOR.CysaRel.LocalConfig
{
    public class BParamsManage
    {
        /// <summary>
        /// 获取服务端业务参数实体
        /// </summary>
        /// <param name="paramId">统一ID</param>
        /// <param name="defValue">默认值</param>
        /// <param name="encrypt">指定是否启用加密存储</param>
        /// <returns>返回被 <paramref name="paramId"/> 所匹配的服务端业务参数实体</returns>
        public  MRunParam GetBizParam(string paramId, string defValue = "", bool encrypt = true)
        {
            if (string.IsNullOrEmpty(paramId))
            {
                throw new CysaRelException(BRIRITOR.Common.ExceptionType.WrongOperate, "查询参数ID为空");
            }
            MRunParam myModel = DataAccess.BizEntityHelper.GetModel<MRunParam>(paramId);
            // A missing parameter is seeded only when a non-empty default is given; with the
            // default "" nothing is saved and null is returned below.
            if (myModel == null && !string.IsNullOrEmpty(defValue))
            {
                myModel = new MRunParam(true);
                myModel.ParamsId = paramId;
                // The stored form follows the encrypt flag, so a later read must pass the same
                // flag to get plain text back.
                if (encrypt)
                {
                    myModel.ParamsValue = DataSecurity.Rc4Encrypt(defValue);
                }
                else
                {
                    myModel.ParamsValue = defValue;
                }
                // The new model stays in myModel, so the decryption below turns its value back
                // into defValue: default "5" is saved encrypted and "5" is returned.
                DataAccess.BizEntityHelper.UpdateModel(myModel);
            }
            if (myModel == null)
            {
                return null;
            }
            if (encrypt)
            {
                // Decryption replaces ParamsValue on the returned model, so callers get plain text
                // while the store keeps the encrypted form.
                myModel.ParamsValue = DataSecurity.Rc4Decrypt(myModel.ParamsValue);
            }
            myModel.ModelInstance.EndInit();
            return myModel;
        }

        /// <summary>
        /// 获取服务端业务参数实体 参数值 
        /// </summary>
        /// <param name="paramId"></param>
        /// <param name="defValue"></param>
        /// <param name="encrypt"></param>
        /// <returns>返回被 <paramref name="paramId"/> 所匹配的服务端业务参数的参数值</returns>
        public string GetBizParamValue(string paramId, string defValue = "", bool encrypt = true)
        {
            // A null model occurs only when the parameter is missing and defValue is empty; it
            // becomes an empty string here.
            MRunParam myModel = this.GetBizParam(paramId, defValue, encrypt);
            if (myModel != null)
            {
                return myModel.ParamsValue;
            }
            return string.Empty;
        }

        /// <summary>
        /// 更新服务端业务参数实体
        /// </summary>
        /// <param name="model">经过 DataAccess 层 实例化封装后的业务参数实体</param>
        /// <param name="encrypt">是否启用加密存储</param>
        public void UpdateBizParam(MRunParam model, bool encrypt = true)
        {
            if (model == null)
            {
                throw new CysaRelException(BRIRITOR.Common.ExceptionType.WrongOperate, BRIRITOR.CysaRel.Properties.Resources.H_011);
            }
            if (encrypt)
            {
                // The value is encrypted in place, so after this call the caller's model holds
                // encrypted text, and passing it in again encrypts it twice.
                model.ParamsValue = DataSecurity.Rc4Encrypt(model.ParamsValue);
            }
            DataAccess.BizEntityHelper.UpdateModel(model);
        }
        /// <summary>
        /// 更新服务端业务参数
        /// </summary>
        /// <param name="paramId"></param>
        /// <param name="paramValue"></param>
        /// <param name="encrypt"></param>
        public void UpdateBIzParam(string paramId, string paramValue, bool encrypt = true)
        {
            if (string.IsNullOrEmpty(paramId))
            {
                throw new CysaRelException(BRIRITOR.Common.ExceptionType.WrongOperate, "查询参数ID为空");
            }
            // An existing row is updated; when none exists a new model built with true is created,
            // making this an insert-or-update keyed on paramId.
            MRunParam myModel = DataAccess.BizEntityHelper.GetModel<MRunParam>(paramId);
            if (myModel == null)
            {
                myModel = new MRunParam(true);
                myModel.ParamsId = paramId;
            }
            // Unlike UpdateBizParam, paramValue arrives as a plain string, so it is encrypted
            // exactly once.
            if (encrypt)
            {
                myModel.ParamsValue = DataSecurity.Rc4Encrypt(paramValue);
            }
            else
            {
                myModel.ParamsValue = paramValue;
            }
            DataAccess.BizEntityHelper.UpdateModel(myModel);
        }

        /// <summary>
        /// 根据业务参数 编号 删除业务参数
        /// </summary>
        /// <param name="paramId"></param>
        public void DeleteBizParam(string paramId)
        {
            if (string.IsNullOrEmpty(paramId))
            {
                throw new CysaRelException(BRIRITOR.Common.ExceptionType.WrongOperate, "查询参数ID为空");
            }
            // Delete uses only the key, so a bare model built with false and holding just ParamsId
            // is passed, with no read first.
            MRunParam myModel = new MRunParam(false);
            myModel.ParamsId = paramId;
            DataAccess.BizEntityHelper.DeleteModel(myModel);
        }

        /// <summary>
        /// 获取本地业务参数
        /// </summary>
        /// <param name="paramId"></param>
        /// <returns></returns>
        public string GetLocalParam(string paramId, string defValue = "")
        {
            if (string.IsNullOrEmpty(paramId))
            {
                throw new CysaRelException(BRIRITOR.Common.ExceptionType.WrongOperate, "查询参数ID为空");
            }
            // Local parameters have no encrypt flag: a seeded default is always encrypted and any
            // value read is always decrypted.
            MLocalParam model = DataAccess.LocalConfigHelper.GetModel<MLocalParam>(paramId);
            if (model == null && !string.IsNullOrEmpty(defValue))
            {
                model = new MLocalParam(true);
                model.ParamsId = paramId;
                model.ParamsValue = DataSecurity.Rc4Encrypt(defValue);
                DataAccess.LocalConfigHelper.UpdateModel(model);
            }
            // Missing with no default gives null, unlike GetBizParamValue, which gives an empty
            // string.
            if (model == null)
            {
                return null;
            }
            else
            {
                model.ParamsValue = DataSecurity.Rc4Decrypt(model.ParamsValue);
            }
            return model.ParamsValue;
        }
        /// <summary>
        /// 更新本地业务参数
        /// </summary>
        /// <param name="paramId"></param>
        /// <param name="paramValue"></param>
        public void UpdateLocalParam(string paramId, string paramValue)
        {
            if (string.IsNullOrEmpty(paramId))
            {
                throw new CysaRelException(BRIRITOR.Common.ExceptionType.WrongOperate, "查询参数ID为空");
            }
            // Same insert-or-update as for business parameters, but the value is always encrypted.
            MLocalParam model = DataAccess.LocalConfigHelper.GetModel<MLocalParam>(paramId);
            if (model == null)
            {
                model = new MLocalParam(true);
                model.ParamsId = paramId;
            }
            model.ParamsValue = DataSecurity.Rc4Encrypt(paramValue);
            DataAccess.LocalConfigHelper.UpdateModel(model);
        }
        /// <summary>
        /// 删除本地业务参数
        /// </summary>
        /// <param name="paramId"></param>
        public void DeleteLocalParam(string paramId)
        {
            if (string.IsNullOrEmpty(paramId))
            {
                throw new CysaRelException(BRIRITOR.Common.ExceptionType.WrongOperate, "查询参数ID为空");
            }
            // Deletes with raw SQL on Sys_L_Params, the table MLocalParam maps, with single quotes
            // doubled, e.g. a'b becomes 'a''b'.
            string mySql = string.Format("delete from Sys_L_Params where Params_Id = '{0}'", paramId.Replace("'", "''"));
            DataAccess.LocalConfigHelper.DbHelper.ExecuteCommand(mySql);
        }
    }
}
