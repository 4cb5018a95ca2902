/*
 * MUserControlInfo extends MStdControlInfo with two stored values, an internal UUID and the
 * signature of the uploading user. Both constructors only forward to the base class.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using BRIRITOR.Common;

namespace BRIRITOR.CysaRel.Forms.EnterControl
{
    public class MUserControlInfo : MStdControlInfo
    {
        ///<summary>
        ///构造函数
        ///</summary>
        public MUserControlInfo()
            : base()
        {


        }

        public MUserControlInfo(bool isSetAdd)
            : base(isSetAdd)
        {


        }


        /// <summary>
        /// Plain backing field for UUID; no identifier is generated in this class.
        /// </summary>
        private string uuid;
        /// <summary>
        /// 用户控件内部编号,UUID
        /// </summary>
        public string UUID
        {
            get { return uuid; }
            set { uuid = value; }
        }

        /// <summary>
        /// Backing field for UserSign, read and written only through that property.
        /// </summary>
        private string userSign;
        /// <summary>
        /// 上传用户的签名
        /// </summary>
        public string UserSign
        {

            get { return userSign; }
            set { userSign = value; }
        }
    }
}
