/*
 * Shows the splash window modally on its own thread so it stays responsive during startup, and
 * closes it by marshalling Close onto that thread.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;

namespace ApplicationBase
{
	/// <summary>
	/// Zusammenfassung für StartupFormThread.
	/// </summary>
	internal class StartupFormThread
	{
		public Form _StartupForm;
		public Thread StartupThread;
		
		private void StartupThreadProc()
		{
			_StartupForm.ShowDialog();
		}

		public StartupFormThread(AssemblyName an)
		{
			_StartupForm = new StartupWindow(an);
		
			StartupThread = new Thread(new ThreadStart(StartupThreadProc));
			StartupThread.Start();
		}
		private delegate void CloseHandler();
		public void CloseStartUpForm()
		{
			try 
			{
				// Invoke runs Close on the splash thread that owns the form; any exception, such
				// as from a form already closed, is ignored so repeated calls don't throw.
				_StartupForm.Invoke(new CloseHandler(_StartupForm.Close));
			}
			catch(Exception ) 
			{
			}
		}
	}
}
