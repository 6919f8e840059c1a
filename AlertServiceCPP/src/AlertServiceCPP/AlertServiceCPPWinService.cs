/*
 * Runs the program as a Windows service. Main hands a new instance to ServiceBase.Run, Dispose
 * releases the component container, and StopThreadW asks a native thread to end by posting it
 * WM_QUIT and waiting on its handle.
 */
namespace AlertServiceCPP
{
    using System;
    using System.ServiceProcess;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    using Microsoft.EnterpriseManagement.Mom;

    public class AlertServiceCPPWinService : System.ServiceProcess.ServiceBase 
    {
		private const uint WM_QUIT = 18;
		private const uint STOPTHREAD_TIMEOUT = 5000;
		/// <summary>
		/// WaitForSingleObject returns this when the wait runs out before the handle is signaled.
		/// </summary>
		private const uint WAIT_TIMEOUT = 258;

		public static System.Collections.ArrayList m_EL;
		private System.ComponentModel.Container components;

		[DllImport("user32.dll")]
		private static extern int PostThreadMessageW(uint idThread, uint Msg, UIntPtr wParam, IntPtr lParam);

		[DllImport("kernel32.dll")]
		private static extern unsafe uint WaitForSingleObject(void* hHandle, uint dwMilliseconds);

		/// <summary>
		/// The main entry point for the service.
		/// </summary>
		static void Main()
		{
			System.ServiceProcess.ServiceBase.Run(new AlertServiceCPPWinService());
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) 
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		/// <summary>
		/// Posts WM_QUIT once and returns right away if hThread is null. Otherwise it waits up to
		/// 5000 ms per round and posts again after each timeout, so it can block for as long as the
		/// thread keeps running. Any other wait result, including failure, ends the loop.
		/// </summary>
		protected unsafe void StopThreadW(System.UInt32 dwThreadId, void* hThread)
		{
			PostThreadMessageW(dwThreadId, WM_QUIT, UIntPtr.Zero, IntPtr.Zero);
			if(hThread != null)
			{
				if(WaitForSingleObject(hThread, STOPTHREAD_TIMEOUT) == WAIT_TIMEOUT)
				{
					do
						PostThreadMessageW(dwThreadId, WM_QUIT, UIntPtr.Zero, IntPtr.Zero);
					while(WaitForSingleObject(hThread, STOPTHREAD_TIMEOUT) == WAIT_TIMEOUT);
				}
			}
		}
    }
	
}
