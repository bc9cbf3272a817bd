using System;
using System.Configuration;
using System.Diagnostics;
using System.Threading;
using TeltaNia.Common.Util;

namespace TeltaNia.Common.Util
{
	public class MonitorTimeoutTemplate
	{
		public int Target(int _Lower, int _Upper)
		{
			#region THREAD HANDLING 

			//lets set name so we can see which thread aborted
			if (Thread.CurrentThread.Name == null)
			{
				// A named thread makes the timeout message show this name instead of the managed
				// thread id.
				Thread.CurrentThread.Name = "AAAAAAAAAAAA";
			}

			try
			{
				// this is your job do here.
				// you may create trace entries that ends up in the selected logger (if the logger supports thread logging)
				// use Trace instead of Debug to ensure that logging are active in releaseversion (if you like that).
				// Remember to set selected listener in Core:Logging element    
			
				Thread.Sleep(5000);
				// The 5000 ms sleep is longer than the 4000 ms limit below, so this call hits the
				// timeout.
				return new Random().Next(_Lower, _Upper);
			}
			catch (ThreadAbortException)
			{
				// we try to catch the thread aborted exception. We wait for the worktask to finish any "ugly" activity
				// that needs to be done (logging progress..)

				// wait for abort to complete
				Thread.Sleep(20000);

				// Without Thread.ResetAbort, the ThreadAbortException is raised again at the end
				// of this catch block.
				return -1;

			}

			#endregion
		}


		public void TemplateForUsage()
		{
			var result = 0;
			try
			{
				result = 0;
				MonitorTimeout.ExecuteMethodCall(4000, delegate
					{
						// result is assigned only if Target finishes before the timeout; otherwise
						// it stays 0.
						result = Target(0, 100);
					});
			}
			catch (TimeoutException ex)
			{
				// The message is traced only when the appSetting equals "True", compared
				// case-insensitively.
				if (ConfigurationManager.AppSettings != null
					&& ConfigurationManager.AppSettings["WriteErrorsToDefaultTraceLog"] != null
					&&
					ConfigurationManager.AppSettings["WriteErrorsToDefaultTraceLog"].Equals("True",
																	StringComparison.
																		InvariantCultureIgnoreCase)
					)
				{
					Trace.WriteLine(ex.Message);
				}
			}

		}
	}
}
