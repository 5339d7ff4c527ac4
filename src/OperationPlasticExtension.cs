/*
 * Base class for operation extensions that records each checked-in changeset against tasks,
 * leaving the writing of each record to LogCheckinOnTask in subclasses. Checkin picks the task
 * source from mBaseConfig.WorkingMode: linked task ids in TaskOnChangeset mode, otherwise the task
 * derived from each changeset's branch. The changeset–task link operations are empty virtual
 * hooks.
 */
using System.Collections;
using Codice.CM.Common;

namespace Codice.Client.Extension
{
    public abstract class OperationPlasticExtension : BasePlasticExtension, IOperationExtension
    {
        public virtual bool Checkin(PlasticChangeset[] changesets, IList linkedTasks)
        {
            // Any mode other than TaskOnChangeset, including None, takes the branch path, and the
            // method returns true in every case.
            if (mBaseConfig.WorkingMode == ExtensionWorkingMode.TaskOnChangeset)
                WriteLogTaskOnChangeset(changesets, linkedTasks);
            else
                WriteLogTaskOnBranch(changesets);
            return true;
        }

        protected abstract void LogCheckinOnTask(string taskId, PlasticChangeset cset);

        protected void WriteLogTaskOnChangeset(PlasticChangeset[] changesets, IList linkedTasks)
        {
            //If there are no linked tasks, it is ignored. The workingMode could be TaskOnBranch
            if ((changesets == null) || (changesets.Length == 0) || (linkedTasks == null))
                return;

            // Raw linked task objects are turned into id strings first, and a null result means
            // nothing is logged.
            IList taskIds = ExtensionServices.GetTaskIds(linkedTasks);

            if (taskIds == null)
                return;

            // Logs every pair, so 2 changesets and 3 task ids give 6 LogCheckinOnTask calls, with
            // all tasks for the first changeset logged before the second.
            for (int i = 0; i < changesets.Length; i++)
            {
                foreach (string task in taskIds)
                {
                    LogCheckinOnTask(task, changesets[i]);
                }
            }
        }

        private void WriteLogTaskOnBranch(PlasticChangeset[] changesets)
        {
            if ((changesets == null) || (changesets.Length == 0))
                return;
            for (int i = 0; i < changesets.Length; i++)
            {
                string branch = changesets[i].Branch;
                // Changesets with no branch are skipped, and for the rest GetTaskIdForBranch is
                // given the changeset's repository; whatever id it returns is logged.
                if (branch != null)
                {
                    string taskId = GetTaskIdForBranch(branch, changesets[i].Repository);
                    LogCheckinOnTask(taskId, changesets[i]);
                }
            }
        }
        #region Non plastic Operations
        public virtual void CreateChangesetTaskLink(IList changesets, IList taskIds)
        {
        }

        public virtual void UpdateChangesetTaskLink(PlasticChangeset changeset, IList taskIds)
        {
        }

        public virtual void DeleteChangesetTaskLink(long changesetId)
        {
        }

        #endregion
    }
}
