/*
 * Caches task information by name and fetches the names not yet cached on a background worker
 * thread through the supplied request delegate. RequestTaskInfo queues the new names and starts a
 * worker if none is alive and the loader is still connected. The worker drains the queue, calls
 * the delegate once for the batch, merges the result into the cache and raises TasksLoaded when
 * anything new was added. Any failure other than an abort marks the loader disconnected until
 * Clean aborts the worker, resets the flag and empties both the queue and the cache.
 */
using System;
using System.Collections;
using System.Threading;

namespace Codice.Client.Extension
{
	public class AsyncTaskLoader
	{
		public AsyncTaskLoader( RequestTaskDelegate requestTasks )
		{
			mRequestTasksWorker = requestTasks;
		}

		public void RequestTaskInfo( IList request )
		{
			PushTasksRequest( request );

			LoadTasksRequest( );
		}

		void PushTasksRequest( IList request )
		{
			// A name is skipped when it is already cached or already waiting in the queue.
			foreach ( string tNextTask in request )
			{
				lock ( mTaskCache.SyncRoot )
				{
					if ( mTaskCache.ContainsKey( tNextTask ) )
						continue;
				}

				lock ( mPendingTasks.SyncRoot )
				{
					if ( mPendingTasks.Contains( tNextTask ) )
						continue;

					mPendingTasks.Enqueue( tNextTask );
				}
			}
		}

		void LoadTasksRequest( )
		{
			lock( mPendingTasks.SyncRoot )
			{
				if ( mPendingTasks.Count == 0 )
					return;
			}

			lock ( mLock )
			{
				// After a failed fetch this stays false until Clean, so later requests only queue
				// their names.
				if ( !mbIsConnected )
					return;

				if ( IsLoadInProgress( ) )
					return;

				mWorkThread = new Thread( LoadTasks );
				mWorkThread.Start( );
			}
		}

		bool IsLoadInProgress( )
		{
			lock( mLock )
			{
				return ( mWorkThread != null ) &&
					( mWorkThread.IsAlive );
			}
		}

		void AbortCurrentLoad( )
		{
			lock( mLock )
			{
				try
				{
					if ( ( mWorkThread != null ) &&
						( mWorkThread.IsAlive ) )
					{
						mWorkThread.Abort( );
					}
				}
				catch {}
				finally { mWorkThread = null; }
			}
		}

		void LoadTasks( )
		{
			try
			{
				ArrayList tasks = new ArrayList( );
				string nextTask;
				while( ( nextTask = GetPendingTask( ) ) != null )
				{
					lock ( mTaskCache.SyncRoot )
					{
						// A queued name may have been cached by an earlier batch after it was
						// queued.
						if ( mTaskCache.ContainsKey( nextTask ) )
							continue;
					}

					tasks.Add( nextTask );
				}

				// Called once for the whole batch, even when it is empty because every dequeued
				// name was already cached.
				Hashtable requestMapping = mRequestTasksWorker( tasks );

				if ( UpdateCache( requestMapping ) )
				{
					OnTasksLoaded( );
				}
			}
			catch ( ThreadAbortException )
			{
			}
			catch ( Exception )
			{
				lock ( mLock )
				{
					mbIsConnected = false;
				}
			}
			finally
			{
				lock ( mLock )
				{
					// A worker aborted by Clean leaves the reference of the one started after it.
					if ( mWorkThread == Thread.CurrentThread )
						mWorkThread = null;
				}

				// Names queued while this batch was fetched start the next load.
				LoadTasksRequest( );
			}
		}

		string GetPendingTask( )
		{
			lock( mPendingTasks.SyncRoot )
			{
				if ( mPendingTasks.Count == 0 )
					return null;

				return mPendingTasks.Dequeue( ) as string;
			}
		}

		protected virtual void OnTasksLoaded( )
		{
			if ( TasksLoaded != null )
			{
				TasksLoaded( );
			}
		}

		bool UpdateCache( Hashtable mapping )
		{
			if ( ( mapping == null ) || ( mapping.Count == 0 ) )
				return false;

			bool bDataAdded = false;

			lock ( mTaskCache.SyncRoot )
			{
				foreach ( DictionaryEntry entry in mapping )
				{
					// Existing non-null entries are never overwritten. If the mapping holds a and
					// b and a is already cached, the result is true because of b alone.
					if ( mTaskCache[ entry.Key ] == null )
					{
						bDataAdded = true;
						mTaskCache[ entry.Key ] = entry.Value;
					}
				}
			}

			return bDataAdded;
		}

		public string GetTaskInfoForBranch( string branchName )
		{
			lock ( mTaskCache.SyncRoot )
			{
				return mTaskCache[ branchName ] as string;
			}
		}

		public void Clean( )
		{
			lock ( mLock )
			{
				// AbortCurrentLoad locks mLock again, which works because Monitor locks are
				// reentrant.
				AbortCurrentLoad( );

				mbIsConnected = true;

				lock ( mPendingTasks.SyncRoot )
				{
					mPendingTasks.Clear( );
				}

				lock ( mTaskCache.SyncRoot )
				{
					mTaskCache.Clear( );
				}
			}
		}

		public event TasksLoadedDelegate TasksLoaded;

		Thread mWorkThread = null;

		RequestTaskDelegate mRequestTasksWorker;
		bool mbIsConnected = true;

		object mLock = new Object( );

		Queue mPendingTasks = new Queue( );
		Hashtable mTaskCache = new Hashtable( ) ;
	}
}
