using BRIRITOR.CysaRel.Manage.Properties;
using BRIRITOR.Common;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.Copyright
{
    /// <summary>
    /// 软件版权业务类
    /// </summary>
    class BCopyright
    {
        /// <summary>
        /// 读取软件版权信息
        /// </summary>
        public MCopyright ReadCopyright()
        {
            MCopyright myCopyright = DataAccess.LocalDefaultHelper.GetModelByCondition<MCopyright>("");
            // A null result becomes a CysaRelException of type DbOperator, so callers never
            // receive null.
            if (myCopyright == null) throw new CysaRelException(Resources.H_217, ExceptionType.DbOperator);
            return myCopyright;
        }
    }
}
