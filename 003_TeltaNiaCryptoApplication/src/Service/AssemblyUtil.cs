using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace TeltaNia.Crypto.Application.Service
{
    /// <summary>
    /// Tells which strong-name key pair an assembly is signed with. The calling assembly is the first
    /// assembly on the call stack outside this library; the executing assembly is this library.
    /// </summary>
    internal static class AssemblyUtil
    {
        /// <summary>
        /// Public key token of the development key pair (TeltaNia.Development.snk).
        /// </summary>
        private static readonly byte[] DevelopmentPublicKeyToken = { 0xc4, 0x22, 0x79, 0x19, 0x2e, 0xbf, 0xf4, 0x2c };

        /// <summary>
        /// The production key pair is not known to this build, so no assembly counts as production signed.
        /// </summary>
        private static readonly byte[] ProductionPublicKeyToken = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsCallingAssemblySigned()
        {
            return IsSigned(GetCallingAssembly());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsCallingAssemblyProductionSigned()
        {
            return IsSignedWith(GetCallingAssembly(), ProductionPublicKeyToken);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsCallingAssemblyDevelopmentSigned()
        {
            return IsSignedWith(GetCallingAssembly(), DevelopmentPublicKeyToken);
        }

        public static bool IsExecutingAssemblySigned()
        {
            return IsSigned(typeof(AssemblyUtil).Assembly);
        }

        public static bool IsExecutingAssemblyProductionSigned()
        {
            return IsSignedWith(typeof(AssemblyUtil).Assembly, ProductionPublicKeyToken);
        }

        public static bool IsExecutingAssemblyDevelopmentSigned()
        {
            return IsSignedWith(typeof(AssemblyUtil).Assembly, DevelopmentPublicKeyToken);
        }

        private static bool IsSigned(Assembly _Assembly)
        {
            var token = _Assembly.GetName().GetPublicKeyToken();
            return token != null && token.Length > 0;
        }

        private static bool IsSignedWith(Assembly _Assembly, byte[] _PublicKeyToken)
        {
            return _PublicKeyToken != null && IsSigned(_Assembly) && _Assembly.GetName().GetPublicKeyToken().SequenceEqual(_PublicKeyToken);
        }

        /// <summary>
        /// The first assembly on the stack that is not this library; this library when there is none.
        /// </summary>
        private static Assembly GetCallingAssembly()
        {
            var self = typeof(AssemblyUtil).Assembly;
            foreach (var frame in new StackTrace(1, false).GetFrames() ?? new StackFrame[0])
            {
                var type = frame.GetMethod()?.DeclaringType;
                if (type != null && type.Assembly != self)
                {
                    return type.Assembly;
                }
            }
            return self;
        }
    }
}
