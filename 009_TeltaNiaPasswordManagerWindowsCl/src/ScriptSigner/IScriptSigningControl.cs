/*
 * Declares a dual COM interface for an existing signing control; VerifyFile, dispatch ID 4, takes
 * a BSTR file name and an optional UI flag.
 */
using System.Runtime.InteropServices;

namespace ScriptSigner
{
    [ComImport]
    [ComVisible(true)]
    [GuidAttribute("97D8B206-3401-4006-B872-F95A679D7CA3")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IScriptSigningControl
    {
        [DispId(4)]
        bool VerifyFile(
          [In, MarshalAs(UnmanagedType.BStr)] string FileName,
          [In] bool ShowUI = false);
    }
}
