/*
 * Exception type for the data-management layer. It carries a message, an optional inner exception
 * and an ExceptionType category on top of the shared ExceptionAbstrac base.
 */
namespace BRIRITOR.DataManage
{
    using BRIRITOR.Common;
    using System;
    using System.Runtime.CompilerServices;

    public sealed class DataManageException : ExceptionAbstrac
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataManageException(System.Exception ex, string message, ExceptionType type) : base(type, ex, message)
        {
            ObfuscatorRuntime.RuntimeStartup.Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataManageException(ExceptionType type, string message) : this(message, type)
        {
        }

        /// <summary>
        /// The base receives a default type, so the requested type is assigned afterwards through
        /// the ExceptionType property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataManageException(string message, ExceptionType type) : base(message, default(ExceptionType))
        {
            ObfuscatorRuntime.RuntimeStartup.Initialize();
            base.ExceptionType = type;
        }
    }
}
