/*
 * Maps a Sys_L_Params row keyed by Params_Id for BParamsManage's local parameter calls. Those
 * calls keep ParamsValue RC4-encrypted and pass true to the second constructor when creating a
 * row.
 */
namespace BRIRITOR.CysaRel.LocalConfig
{
    using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

    [DBTable("Sys_L_Params")]
    internal class MLocalParam : MObjectAbstract
    {
        public MLocalParam()
        {
        }
        public MLocalParam(bool isSetAdd)
            : base(isSetAdd)
        {
        }
        /// <summary>
        /// 参数ID
        /// </summary>
        [DBField("Params_Id", DBFieldUsages.PrimaryKey)]
        public string ParamsId { get; set; }
        /// <summary>
        /// 参数值 采用 DataSecurity.Rc4Encrypt(myValue) 加密后 存储
        /// </summary>
        [DBField("Params_Value")]
        public string ParamsValue { get; set; }
    }
}
