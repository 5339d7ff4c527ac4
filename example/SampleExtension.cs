/*
 * Implements an extension whose tracker is a Hashtable of three ids and their titles. The base
 * class turns branches into task ids and calls LoadTask for titles. A checkin reaches
 * LogCheckinOnTask, which writes to the console instead of a tracker.
 */
using System;
using System.Collections;

using Codice.Client.Extension;

namespace Example
{
    /// <summary>
    /// An extension over a small task table kept in memory.
    /// </summary>
    public class SampleExtension : OperationPlasticExtension
    {
        public SampleExtension(BaseExtensionConfiguration config)
        {
            // A null configuration leaves the base class's own default mBaseConfig in place.
            if (config != null)
                mBaseConfig = config;
        }

        public override string GetName()
        {
            return "Sample tracker";
        }

        /// <summary>
        /// Answers in the order of the ids; an unknown or null id gives null.
        /// </summary>
        public override PlasticTask[] LoadTask(string[] ids, string repName)
        {
            // The result has the same length as ids, and unfilled slots stay null, so callers can
            // match answers by index. For example, {"2","9"} gives [task 2, null].
            PlasticTask[] result = new PlasticTask[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                // The null check comes first because a Hashtable indexer throws on a null key.
                string title = ids[i] == null ? null : mTitles[ids[i]] as string;
                if (title == null)
                    continue;

                result[i] = new PlasticTask();
                result[i].Id = ids[i];
                result[i].Title = title;
                result[i].RepName = repName;
            }
            return result;
        }

        public override void OpenTask(string id, string repName)
        {
            Console.WriteLine("Opening task {0} of {1}", id, repName);
        }

        public override PlasticTaskConfiguration[] GetTaskConfiguration(string task)
        {
            return null;
        }

        protected override void LogCheckinOnTask(string taskId, PlasticChangeset cset)
        {
            // The null case is written out separately, because a changeset may reach this method
            // without a task.
            if (taskId == null)
                Console.WriteLine("Changeset {0} on {1} has no task to log on", cset.Id, cset.Branch);
            else
                Console.WriteLine("Logged changeset {0} \"{1}\" on task {2}", cset.Id, cset.Comment, taskId);
        }

        /// <summary>
        /// Keys are the ids as strings, the way they are taken from branch names.
        /// </summary>
        Hashtable mTitles = new Hashtable
        {
            { "1", "Fix the login page" },
            { "2", "Export the report as CSV" },
            { "3", "Speed up the search" },
        };
    }
}
