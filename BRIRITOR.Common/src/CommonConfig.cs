/*
 * Loads a helper object from a separately named assembly by reflection and calls its parameterless
 * SetColorSchemeSkin method, recording success in a static flag so later calls return at once.
 */
namespace BRIRITOR.Common
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using BRIRITOR.Common.Properties;

    /// <summary>
    /// 配置Common项目
    /// </summary>
    internal static class CommonConfig
    {
        /// <summary>
        /// Set only after the invoke returns, so a failed load or a missing method leaves it false
        /// and the next call tries again.
        /// </summary>
        private static bool s_IsInit;

        /// <summary>
        /// 初始化通用扩展——调用扩展库的Helper初始化成员
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitExtend() {
            if (s_IsInit)
                return;

            String dllName = "BRIRITOR.Category.Services.Common";
            String helperName = dllName + ".Helper";
            object o;

            // CreateInstance returns null when the loaded assembly has no public type of that
            // name, which is caught by the null check below.
            o = System.Reflection.Assembly.Load(dllName).CreateInstance(helperName);
            if (o == null) {
                throw new ArgumentNullException("o", Resources.E_001);
            }

            Type objType = o.GetType();
            MethodInfo method = objType.GetMethod("SetColorSchemeSkin");

            if (method == null) {
                throw new ArgumentOutOfRangeException(Resources.E_003);
            }

            method.Invoke(o, null);

            s_IsInit = true;
        }



    }

}
