/*
 * Gates library use on a fixed cutoff date. ValidateLicense returns at once when IsEnableUse is
 * true. Otherwise it compares the current time with that date and throws a UStyleException marked
 * UsageExpired once the date is reached. If the date has not been reached, it sets IsEnableUse so
 * later calls skip the check.
 */
using System;
using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// Servic for control by security
    /// </summary>
    internal static class BControlSecurity
    {
        #region --方法(访问控制)--

        /// <summary>
        /// 指示是不是可以正常使用UStyle，如没有购买会过期到2030年12月31日为止
        /// </summary>
        internal static Boolean IsEnableUse
        {
            // Code inside the assembly can set this directly, which bypasses the date comparison.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 检查是否可以使用，可以使用到2030年12月31日为止
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ValidateLicense()
        {
            if (IsEnableUse) return;

            DateTime myete = new DateTime(2030, 12, 31);
            // The current local time must be strictly earlier than the start of the cutoff day;
            // equal counts as expired.
            if (!(DateTime.Now.CompareTo(myete) < 0))
                throw new UStyleException(BRIRITOR.UStyle.Properties.Resources.L_001, BRIRITOR.Common.ExceptionType.UsageExpired);
            else
                IsEnableUse = true;
        }
        #endregion
    }
}
