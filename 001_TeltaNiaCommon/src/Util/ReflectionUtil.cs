/*
 * Builds a readable signature string, such as "public static String Name(Int32 x)", for a method
 * found on the current call stack by reflection. CurrentMethodName and CallingMethodName each pass
 * a fixed frame offset to GetMethodNameByStackframe. That method reads the frame's MethodBase,
 * adds modifiers and the return type, appends the name and parameter list, then turns every dot
 * into an underscore. Any exception is caught and turned into a diagnostic string, so callers get
 * a string back instead of an exception; no state is shared between calls.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using System.Configuration;
using TeltaNia.Common.Exceptions;

namespace TeltaNia.Common.Util
{
    /// <summary>
    /// Static Class / Tools for working with .NET reflection.
    /// </summary>
    public static class ReflectionUtil
    {
        /// <summary>
        /// Internal method for walking the stackFrame to extract the information we want.
        /// </summary>
        /// <param name="stackFrameNo">The index in a stack frame to be inspected</param>
        /// <param name="bCalledBySelf">If true, this is a call from the Get Method Name method.</param>
        /// <returns></returns>
        [DebuggerStepThrough]
        private static String GetMethodNameByStackframe( Int32 stackFrameNo, Boolean bCalledBySelf = false )
        {
            // Set before the try so the catch block can report whatever part of the signature had
            // been built when the failure happened.
            String result = string.Empty; // default to empty, must appear before anything with a chance of an exception
            // Each step adds a distinct power of two, so the value reported on failure shows how
            // far execution got. Steps inside the parameter loop add again for every parameter, so
            // with more than one parameter those sums carry into higher bits.
            Int64 iProgressionCode = 1;
            try
            {
                iProgressionCode += 2;
                // Offsets count from this method: CurrentMethodName passes 2, which skips this
                // method and CurrentMethodName and lands on its caller.
                StackFrame stackFrame = new StackFrame( stackFrameNo ); // 0 = here, 1 = caller, 2 = caller of the caller, etc.
                DalneNorAssertException.Assert( stackFrame != null,
                    String.Format( "Unable to identify stackFrame at position {0}", stackFrameNo ) );

                iProgressionCode += 4;
                MethodBase methodBase = stackFrame.GetMethod();
                DalneNorAssertException.Assert( methodBase != null,
                    "Unable to identify methodBase from stackFrame" );

                iProgressionCode += 8;
                String returnType = String.Empty;
                iProgressionCode += 16;
                // Constructors get no return type. A MethodBase that is neither a constructor nor
                // a MethodInfo also keeps the empty string.
                if (methodBase.IsConstructor)
                {
                    iProgressionCode += 32;
                    returnType = "";
                }
                else
                {
                    iProgressionCode += 64;
                    if (methodBase is MethodInfo)
                    {
                        iProgressionCode += 128;
                        returnType = ((MethodInfo)methodBase).ReturnType.ToString();
                    }
                }
                iProgressionCode += 256;
                // The null-conditional call keeps returnType null if LastElement returns null.
                // String.Format later renders that null as empty text.
                returnType = StringUtil.LastElement( returnType )?.TrimEnd( '<', '>', '[', ']', '(',')' ); // * = array  <> = range, () = of type

                iProgressionCode += 512;
                // Each modifier is put in front of what is already there, so later checks end up
                // leftmost. For example, a private virtual method returning void becomes "private
                // virtual Void", which is the form the MoveNext check below looks for.
                if (methodBase.IsVirtual)
                {
                    iProgressionCode += 1024;
                    returnType = "virtual " + returnType;
                }
                iProgressionCode += 2048;
                if (methodBase.IsStatic)
                {
                    iProgressionCode += 4096;
                    returnType = "static " + returnType;
                }
                iProgressionCode += 8192;
                if (methodBase.IsPrivate)
                {
                    iProgressionCode += 16384;
                    returnType = "private " + returnType;
                }
                iProgressionCode += 32768;
                if (methodBase.IsPublic)
                {
                    iProgressionCode += 65536;
                    returnType = "public " + returnType;
                }
                   
                iProgressionCode += 131072;
                result = String.Format( "{0} {1}(", returnType, methodBase.Name );
                // *** method parameters
                iProgressionCode += 262144;
                ParameterInfo[] pInfoArray = methodBase.GetParameters();
                iProgressionCode += 524288;
                for (int i = 0; i < pInfoArray.Length; i++)
                {
                    iProgressionCode += 1048576;
                    ParameterInfo pInfo = pInfoArray[i];
                    iProgressionCode += 2097152;
                    ParameterAttributes parameterAttributes = pInfo.Attributes;
                    iProgressionCode += 4194304;
                    String paramType = null;
                    // The switch matches exact values only. The None case sets an empty prefix. A
                    // single named flag such as Out leaves paramType null, so it prints as
                    // nothing. A combined value, such as an optional parameter with a default,
                    // falls to default and is written out in full as a prefix.
                    switch (parameterAttributes)
                    {
                        case ParameterAttributes.HasDefault:
                            iProgressionCode += 8388608;
                            break;
                        case ParameterAttributes.HasFieldMarshal:
                            iProgressionCode += 16777216;
                            break;
                        case ParameterAttributes.In:
                            iProgressionCode += 33554432;
                            break;
                        case ParameterAttributes.Lcid:
                            iProgressionCode += 67108864;
                            break;
                        case ParameterAttributes.None:
                            iProgressionCode += 134217728;
                            paramType = string.Empty;// has no affect on the method signature
                            break;
                        case ParameterAttributes.Optional:
                            iProgressionCode += 268435456;
                            break;
                        case ParameterAttributes.Out:
                            iProgressionCode += 536870912;
                            break;
                        case ParameterAttributes.Reserved3:
                            iProgressionCode += 1073741824;
                            break;
                        case ParameterAttributes.Reserved4:
                            iProgressionCode += 2147483648;
                            break;
                        case ParameterAttributes.ReservedMask:
                            iProgressionCode += 4294967296;
                            break;
                        case ParameterAttributes.Retval:
                            iProgressionCode += 8589934592;
                            break;
                        default:
                            iProgressionCode += 17179869184;
                            paramType = parameterAttributes.ToString() + " ";
                            break;
                    }
                    iProgressionCode += 34359738368;
                    String parameterName = pInfo.Name;
                    iProgressionCode += 68719476736;
                    // This is the short type name. By-reference parameters keep the name of their
                    // reflected type as it is.
                    String parameterTypeName = pInfo.ParameterType.Name;
                    iProgressionCode += 137438953472;
                    result += String.Format( "{0}{1} {2}", paramType, parameterTypeName, parameterName );
                    iProgressionCode += 274877906944;
                    // A separator is added after every parameter except the last, so a method with
                    // no parameters gives "Name()".
                    if (pInfoArray.Length > i + 1)
                    {
                        iProgressionCode += 549755813888;
                        result += ", ";
                    }
                }
                iProgressionCode += 1099511627776;
                result += ")"; // end method parameters
    
                iProgressionCode += 2199023255552;
                // This applies to the whole string, including the return type and parameter types,
                // not only the method name.
                result = result.Replace( ".", "_" ); // differentiates class name from attribute name in each object
                iProgressionCode += 4398046511104;
                // Catch the moveNext issue in enumerated methods by skipping past recursion
                if (result.EndsWith("private virtual Void MoveNext()") && (!bCalledBySelf))
                {
                    iProgressionCode += 8796093022208;
                    result = GetMethodNameByStackframe( stackFrameNo + 2 + 1, true ); // skip up the stack frame
                }
                iProgressionCode += 17592186044416;
            }
            catch (Exception exp)
            {    
                // This is a hash of the second-resolution UTC time, taken modulo 10000. It can be
                // negative, so its range is -9999 to 9999, and failures within the same second
                // share it.
                Int32 iReferenceID = System.DateTime.UtcNow.ToString( "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture ).GetHashCode() % 10000;
                String szTimeStamp = System.DateTime.UtcNow.ToString( "yyyy-MM-dd HH:mm:ss.fffff", System.Globalization.CultureInfo.InvariantCulture );

                // The order must match the placeholders {0} to {4} in the format string below.
                Object[] objArray =  { iReferenceID, stackFrameNo, result, szTimeStamp, iProgressionCode };
                StackTrace st = new StackTrace();
                String szMessage = String.Format(
                    "{3} Unable to locate name, ref {0}, StackFrame offset: {1}, Result: [{2}], Progression: {4} ", objArray );
                // Use AppSetting to write error messages to the default trace log - turn this off for Production!
                if (ConfigurationManager.AppSettings != null && 
                    ConfigurationManager.AppSettings["WriteErrorsToDefaultTraceLog"] != null && 
                    ConfigurationManager.AppSettings["WriteErrorsToDefaultTraceLog"].Equals("True", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Trace output happens only when the WriteErrorsToDefaultTraceLog app setting
                    // equals "True", ignoring case. A missing setting writes nothing.
                    Trace.WriteLine(szMessage + (exp == null ? null : exp.ToString()) + Environment.NewLine + (st == null ? null : st.ToString()));
                }
                // The diagnostic text is returned in place of a method name, so a caller cannot
                // tell failure from success by type.
                return szMessage;
            }
            return result;
        }
        /// <summary>
        ///  Identify the current method name.
        /// </summary>
        /// <returns>String</returns>
        [DebuggerStepThrough]
        public static String CurrentMethodName()
        {
            // This returns the signature of the method that called CurrentMethodName.
            return GetMethodNameByStackframe( 2 );
        }
        /// <summary>
        /// Identify the calling method name.
        /// </summary>
        /// <returns>String</returns>
        public static String CallingMethodName()
        {
            // One frame further than CurrentMethodName, so this returns the signature of the
            // caller's caller.
            return GetMethodNameByStackframe( 2 + 1 );
        }
    }
}
