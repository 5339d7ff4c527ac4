/*
 * Tests AsyncTaskLoader through a load delegate that records each batch, waits on a gate and can
 * fail. The tests also count TasksLoaded events and check AsyncIssueLoader's single-load rule.
 * Because loads run on another thread, the tests wait with polling and fixed sleeps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Xunit;

namespace Codice.Client.Extension.Tests
{
    public class LoaderTests
    {
        /// <summary>
        /// The loader thread adds to mBatches, so every add takes the lock.
        /// </summary>
        List<string> mBatches = new List<string>();
        /// <summary>
        /// The gate starts open; resetting it holds a load inside the delegate until the test sets
        /// it again.
        /// </summary>
        ManualResetEvent mGate = new ManualResetEvent(true);
        int mLoaded;

        AsyncTaskLoader NewTaskLoader()
        {
            AsyncTaskLoader loader = new AsyncTaskLoader(delegate(IList branches)
            {
                // The batch is recorded before the wait, so the test can tell that a load has
                // started.
                lock (mBatches) mBatches.Add(string.Join(",", branches.Cast<string>()));
                mGate.WaitOne();
                // A batch that contains "down" fails the way a tracker that can't be reached
                // would.
                if (branches.Contains("down"))
                    throw new Exception("tracker down");

                Hashtable result = new Hashtable();
                // "dev" gets no entry, like a branch without a task.
                foreach (string branch in branches)
                    if (branch != "dev")
                        result[branch] = "info " + branch;
                return result;
            });
            // The count is raised with Interlocked because the event comes from the loader's
            // thread.
            loader.TasksLoaded += delegate { Interlocked.Increment(ref mLoaded); };
            return loader;
        }

        // Waits without asking again: a request queued while a load runs is loaded after it.
        static void Until(Func<bool> condition)
        {
            // A condition not met within 5000 ms fails the test.
            Assert.True(SpinWait.SpinUntil(condition, 5000));
        }

        [Fact]
        public void TaskLoaderBatchesQueuedBranchesAndCachesTheAnswers()
        {
            AsyncTaskLoader loader = NewTaskLoader();
            // Closing the gate makes the first load block while the next request is queued.
            mGate.Reset();
            loader.RequestTaskInfo(new[] { "a" });
            Until(() => mBatches.Count == 1);
            // "a" is already being loaded, so only "b,c" forms the second batch.
            loader.RequestTaskInfo(new[] { "b", "c", "a" });
            mGate.Set();

            Until(() => mLoaded == 2);
            Assert.Equal(new[] { "a", "b,c" }, mBatches);
            Assert.Equal("info b", loader.GetTaskInfoForBranch("b"));

            // "a" and "b" are cached, so only "dev" is loaded. The dev batch yields no entries,
            // which is why four batches end with three TasksLoaded events.
            loader.RequestTaskInfo(new[] { "a", "b", "dev" });
            Until(() => mBatches.Count == 3);
            loader.RequestTaskInfo(new[] { "e" });
            Until(() => mLoaded >= 3 && loader.GetTaskInfoForBranch("e") != null);
            Assert.Equal(new[] { "a", "b,c", "dev", "e" }, mBatches);
            Assert.Equal(3, mLoaded);
        }

        [Fact]
        public void TaskLoaderLoadsNothingAfterAFailureUntilClean()
        {
            AsyncTaskLoader loader = NewTaskLoader();
            // After the failing batch, the sleeps give the loader time to take "a" if it would; it
            // doesn't.
            loader.RequestTaskInfo(new[] { "down" });
            Until(() => mBatches.Count == 1);
            Thread.Sleep(200);
            loader.RequestTaskInfo(new[] { "a" });
            Thread.Sleep(200);
            Assert.Equal(new[] { "down" }, mBatches);

            // Clean lets loading resume, and "a" is then loaded as a new batch.
            loader.Clean();
            loader.RequestTaskInfo(new[] { "a" });
            Until(() => loader.GetTaskInfoForBranch("a") != null);
            Assert.Equal(new[] { "down", "a" }, mBatches);
        }

        /// <summary>
        /// Each load records its thread, blocks until the gate opens, and then fails.
        /// </summary>
        class Issues : IAsyncIssueLoad
        {
            public ManualResetEvent Gate = new ManualResetEvent(false);
            public List<int> Threads = new List<int>();

            public void LoadIssues()
            {
                lock (Threads) Threads.Add(Thread.CurrentThread.ManagedThreadId);
                Gate.WaitOne();
                throw new Exception("tracker down");
            }
        }

        [Fact]
        public void IssueLoaderRunsOneLoadAtATimeAndAlwaysEnds()
        {
            Issues issues = new Issues();
            int ended = 0;
            // EndTasksLoad is static, so the handler is removed in finally to keep it out of other
            // tests.
            EndTasksLoadEventDelegate onEnd = delegate { Interlocked.Increment(ref ended); };
            AsyncIssueLoader.EndTasksLoad += onEnd;
            try
            {
                AsyncIssueLoader loader = new AsyncIssueLoader(issues);
                loader.Load();
                // The second Load, made while the first one is blocked, starts nothing: one thread
                // is recorded and the event comes once.
                loader.Load();
                issues.Gate.Set();
                Assert.True(SpinWait.SpinUntil(() => ended == 1, 5000));
                Thread.Sleep(200);
                // Even a load that throws ends finished and raises EndTasksLoad.
                Assert.True(loader.HashFinished);
                Assert.Equal(1, ended);
                // The load runs on a thread other than the caller's.
                Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, issues.Threads.Single());

                // Once a load has finished, a new one starts; the gate is still open, so it fails
                // at once.
                loader.Load();
                Assert.True(SpinWait.SpinUntil(() => ended == 2, 5000));
            }
            finally
            {
                AsyncIssueLoader.EndTasksLoad -= onEnd;
            }
        }
    }
}
