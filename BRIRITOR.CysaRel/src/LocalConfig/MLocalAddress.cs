/*
 * Maps one row of the Sys_C_Address table to an entity object. The DBTable attribute names the
 * table, each DBField attribute ties a property to its column, and Address_Id is the primary key.
 * Properties read and write their backing fields with no checks.
 */
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.CysaRel.LocalConfig
{
    /// <summary>
    /// 本地程序及目录；
    /// </summary>
    [DBTableAttribute("Sys_C_Address")]
    internal class MLocalAddress : MObjectAbstract
    {
        public MLocalAddress()
        {
        }
        /// <summary>
        /// isSetAdd is handed to MObjectAbstract unchanged; the parameterless constructor leaves
        /// the base default in place.
        /// </summary>
        public MLocalAddress(bool isSetAdd)
            : base(isSetAdd)
        {
        }
        /// <summary>
        /// 目录ID；
        /// </summary>
        [DBFieldAttribute("Address_Id", DBFieldUsages.PrimaryKey)]
        public string AddressId
        {
            get
            {
                return this._AddressId;
            }
            set
            {
                this._AddressId = value;
            }
        }
        /// <summary>
        /// 目录Url；
        /// </summary>
        [DBFieldAttribute("Address_Url")]
        public string AddressUrl
        {
            get
            {
                return this._AddressUrl;
            }
            set
            {
                this._AddressUrl = value;
            }
        }
        /// <summary>
        /// 地址类型(0:目录；1:程序)；
        /// </summary>
        [DBFieldAttribute("Address_Type")]
        public string AddressType
        {
            get
            {
                return this._AddressType;
            }
            set
            {
                this._AddressType = value;
            }
        }
        #region 私有变量；
        private string _AddressId;
        private string _AddressUrl;
        /// <summary>
        /// The address type is held as a string, so its 0 and 1 codes travel as text, not as
        /// numbers.
        /// </summary>
        private string _AddressType;
        #endregion
    }
}
