using System;
using System.Management;

namespace TeltaNia.Common.HardwareAPI
{
   /// <summary>
   /// This class has various methods related to retrieving CPU unique
   /// identifying information that is used from multiple other places. We
   /// abstract it out so we don't have to duplicate the logic across all the
   /// places that need it.
   /// </summary>
   public static class CPU
   {
      #region public methods

      /// <summary>
      /// Returns the ProcessorId of the first processor instance only, or an empty string on any
      /// failure or when there are no instances.
      /// </summary>
      public static string GetCpuID()
      {
         String cpuID = string.Empty;

         try
         {
            ManagementClass managCls =
               new ManagementClass("Win32_Processor");
            foreach (ManagementObject mangObj in
               managCls.GetInstances())
            {
               // A null ProcessorId throws here, and the catch turns that into an empty ID.
               cpuID = mangObj.Properties[
                  "ProcessorId"].Value.ToString();
               break;
            }
         }
         catch (System.Exception)
         {
            // We don't propagate the error because it's an indicator
            // of licensing errors, and instead use the standard
            // "invalid license" path back to the user so that they
            // don't get exposed to the possibly tampered state of the
            // installation.
         }

         return cpuID;
      }

      #endregion
   }
}
