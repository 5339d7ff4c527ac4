using System;
using System.Threading;

using Codice.CM.Common;

namespace Codice.Client.Extension
{
	/// <summary>
	/// Runs the extension's issue load on a worker thread and raises the static EndTasksLoad event
	/// when it ends, even after a failure.
	/// </summary>
	public class AsyncIssueLoader
	{
		public AsyncIssueLoader( IAsyncIssueLoad extension )
		{
			mExtension = extension;
		}

		public void Load( )
		{
			lock( mLock )
			{
				if ( mbIsRunning )
					return;

				mbIsRunning = true;
			}

			// The running flag stays set until the load ends; it is cleared here only when the
			// thread could not start.
			try
			{
				mThread = new Thread( InternalLoad );
				Localization.SetThreadCulture( mThread );

				mThread.Start( );
			}
			catch
			{
				lock( mLock )
				{
					mbIsRunning = false;
				} 
				throw;
			}
		}

		public bool HashFinished
		{
			get { return mbHasFinished; }
		}

		private void InternalLoad( )
		{
			try
			{
				mExtension.LoadIssues( );
			}
			catch
			{
			}
			finally
			{
				// Set before the event fires so handlers see the finished state and can load again.
				mbHasFinished = true;
				lock( mLock )
				{
					mbIsRunning = false;
				}
				OnEndTasksLoad( );
			}
		}

		private static void OnEndTasksLoad( )
		{
			if ( EndTasksLoad != null )
			{
				EndTasksLoad( );
			}
		}

		public static event EndTasksLoadEventDelegate EndTasksLoad;

		private IAsyncIssueLoad mExtension = null;
		private Thread mThread = null;
		private bool mbHasFinished = false;
		private bool mbIsRunning = false;
		private object mLock = new Object( );
	}
}
