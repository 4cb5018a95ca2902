/*
 * Offers a static Initialize method with an empty body, so calling it has no effect beyond running
 * the type's empty static constructor on first use.
 */
using System.Windows.Forms;
using RuntimeSupport;
using System.Runtime.CompilerServices;
namespace RuntimeSupport
{
    class InitializationStub
    {
        [MethodImpl(MethodImplOptions.NoInlining)] 
        internal static void Initialize () {
        }
        
        private static bool initialized;
        #region 附加构造函数
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public InitializationStub (){ }
        #endregion
        #region 附加静态构造函数
        [MethodImpl(MethodImplOptions.NoInlining)] 
        static InitializationStub(){ }
        #endregion
    }
}
