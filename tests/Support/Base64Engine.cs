using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using TeltaNia.Crypto.Contract.Interface;
using TeltaNia.PasswordManager.WindowsClient.Common.ServerSelection;

namespace TeltaNia.Tests
{
    /// <summary>
    /// A reversible ICryptoEngine for tests behind 003's crypto gate (production-signed callers only): Encrypt gives
    /// the UTF-8 bytes in base64, IsValid/IsValidV2 accept, the Decrypt overloads reverse it.
    /// </summary>
    internal sealed class Base64Engine : RealProxy
    {
        public Base64Engine() : base(typeof(ICryptoEngine)) { }

        /// <summary>
        /// Hands the server probe's static engine the given one and returns the one it had: the probe carries the
        /// session package, encrypted behind the crypto gate.
        /// </summary>
        internal static object HandToServerProbe(object engine)
        {
            FieldInfo field = typeof(ServerAndProxySelection).GetField("CryptoEngine", BindingFlags.NonPublic | BindingFlags.Static);
            object had = field.GetValue(null);
            field.SetValue(null, engine);
            return had;
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            string text = (string)call.InArgs[0];
            if (call.MethodName == "Encrypt")
                return new ReturnMessage(Convert.ToBase64String(Encoding.UTF8.GetBytes(text)), null, 0, call.LogicalCallContext, call);
            if (call.MethodName.StartsWith("IsValid"))
                return new ReturnMessage(true, null, 0, call.LogicalCallContext, call);
            string plain = Encoding.UTF8.GetString(Convert.FromBase64String(text));
            return ((MethodInfo)call.MethodBase).ReturnType == typeof(string)
                ? new ReturnMessage(plain, null, 0, call.LogicalCallContext, call)
                : new ReturnMessage(null, new object[] { text, plain }, 2, call.LogicalCallContext, call);
        }
    }
}
