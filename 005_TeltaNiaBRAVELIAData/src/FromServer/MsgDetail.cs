/*
 * One detail entry of a response message, made of a code, a text and an argument list. Each is
 * replaced by an empty value when read while null, so the blank detail built by FillError reads
 * the same as one left unset.
 */
using System.Diagnostics;

namespace TeltaNia.BRAVELIA.Data.FromServer {
    public class MsgDetail {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zMsgDetailCode;    

        public string MsgDetailCode {
            [DebuggerStepThrough] get { return zMsgDetailCode ?? (zMsgDetailCode = string.Empty); }
            [DebuggerStepThrough] set { zMsgDetailCode = value; }
        }    

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zMsgDetailText;    

        public string MsgDetailText {
            [DebuggerStepThrough] get { return zMsgDetailText ?? (zMsgDetailText = string.Empty); }
            [DebuggerStepThrough] set { zMsgDetailText = value; }
        }    

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string[] zMsgDetailArgumentList;    

        /// <summary>
        /// Reading a null array returns a new zero-length array, which is cached for later reads.
        /// </summary>
        public string[] MsgDetailArgumentList {
            [DebuggerStepThrough] get { return zMsgDetailArgumentList ?? (zMsgDetailArgumentList = new string[0]); }
            [DebuggerStepThrough] set { zMsgDetailArgumentList = value; }
        }
    }
}
