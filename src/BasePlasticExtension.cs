/*
 * Provides the shared behaviour of a task-tracker extension on top of a few abstract operations
 * for naming, opening, loading and describing tasks. Branch lookups turn a branch name into a task
 * number using the configured branch prefix, then ask LoadTask for the task. Changeset lookups ask
 * the injected command object for the task ids stored on a changeset under the attribute prefix.
 * SetBaseCommands must be called before the changeset methods, since they use that object.
 * Settings come from mBaseConfig, which subclasses may replace.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace Codice.Client.Extension
{
    public abstract class BasePlasticExtension
    :
        IPlasticExtension,
        ITaskOnBranch,
        ITaskOnChangeset,
        IMultipleWorkingMode,
        ITaskProvider
    {
        public abstract string GetName();
        public abstract void OpenTask(string id, string repName);
        public abstract PlasticTask[] LoadTask(string[] id, string repName);
        public abstract PlasticTaskConfiguration[] GetTaskConfiguration(string task);

        public void SetBaseCommands(Codice.Client.Commands.IBaseCommands cmd)
        {
            mCmd = cmd;
        }

        public virtual ExtensionCapabilities LoadExtension()
        {
            return ExtensionCapabilities.TaskProvider;
        }

        public virtual void UnloadExtension()
        {
        }

        public virtual string GetBranchPrefix(string repName)
        {
            return mBaseConfig.BranchPrefix;
        }

        public int[] GetTaskIdsForChangeset(Codice.CM.Common.WorkspaceInfo currentWkInfo, Codice.CM.Common.RepositoryInfo currentRepInfo, string changesetspec)
        {
            // Ids that are not plain integers are dropped, so "12", "abc", "7" gives {12, 7}. A
            // null list gives an empty array.
            IList list = mCmd.GetTaskList(currentWkInfo, currentRepInfo, changesetspec, GetAttributePreffix());
            if (list == null)
                return new int[0];

            ArrayList result = new ArrayList();

            foreach (string taskId in list)
            {
                try
                {
                    result.Add(int.Parse(taskId));
                }
                catch (Exception)
                {
                }
            }

            return (int[])result.ToArray(typeof(int));
        }

        public virtual PlasticTask[] GetTasksForChangeset(
            Codice.CM.Common.WorkspaceInfo currentWkInfo,
            Codice.CM.Common.RepositoryInfo currentRepInfo,
            string changesetspec)
        {
            int[] ids = GetTaskIdsForChangeset(currentWkInfo, currentRepInfo, changesetspec);
            // The ids go back to strings because LoadTask takes string ids. The repository name is
            // read from currentRepInfo.
            return LoadTask(GetStringsFromIds(ids), currentRepInfo.Name);
        }

        public virtual string GetTaskIdForBranch(string fullBranchName, string repName)
        {
            // A value of -1 means the branch does not match the prefix or has no numeric suffix.
            // For prefix "scm", "/main/scm123" gives "123".
            int id = ExtensionServices.GetTaskNumberFromBranch(fullBranchName, GetBranchPrefix(repName));
            if (id == -1)
                return null;

            return id.ToString();
        }

        public virtual string[] GetTasksIdsForBranch(IList branchesNames, string repName)
        {
            // There is one slot per branch, in input order, with null for any branch that carries
            // no task number.
            string[] ids = new string[branchesNames.Count];
            int i = 0;
            foreach (string branchName in branchesNames)
            {
                ids[i++] = GetTaskIdForBranch(branchName, repName);
            }

            return ids;
        }

        public virtual PlasticTask GetTaskForBranch(string fullBranchName, string repName)
        {
            string id = GetTaskIdForBranch(fullBranchName, repName);
            if (id == null)
                return null;

            // Only the first loaded task is returned.
            PlasticTask[] tasks = LoadTask(new string[] { id }, repName);
            if (tasks != null && tasks.Length > 0)
                return tasks[0];

            return null;
        }

        public virtual Hashtable GetTasksForBranches(IList fullBranchesNames, string repName)
        {

            // Null or empty input gives null rather than an empty table.
            if (fullBranchesNames == null || fullBranchesNames.Count == 0)
            {
                return null;
            }

            string[] ids = GetTasksIdsForBranch(fullBranchesNames, repName);
            PlasticTask[] tasks = LoadTask(ids, repName);

            if (tasks == null)
                return null;
            
            Hashtable result = new Hashtable();

            // Tasks are matched by position, so task i belongs to branch i and LoadTask must
            // return tasks in the order of the ids. A null task maps its branch to null, and if
            // fewer tasks come back, the later branches are left out.
            for (int i = 0; i < tasks.Length; i++)
            {
                result[fullBranchesNames[i]] = tasks[i] == null ? null : tasks[i].Title;
            }

            return result;
        }

        public virtual void TaskActionForBranch(string fullBranchName, string repName)
        {
            // The task is opened only when the branch yields a number; otherwise nothing happens.
            int id = ExtensionServices.GetTaskNumberFromBranch(fullBranchName, GetBranchPrefix(repName));
            if (id != -1)
            {
                OpenTask(id.ToString(), repName);
            }
        }

        private int[] GetIdsFromStrings(string[] ids)
        {
            int[] intIds = new int[ids.Length];

            for (int i = 0; i < ids.Length; i++)
            {
                intIds[i] = ConvertStringToInt(ids[i]);
            }

            return intIds;
        }

        private string[] GetStringsFromIds(int[] ids)
        {
            string[] strIds = new string[ids.Length];
            for (int i = 0; i < ids.Length; i++)
                strIds[i] = ids[i].ToString();

            return strIds;
        }

        private int ConvertStringToInt(string id)
        {
            try
            {
                return int.Parse(id);
            }
            catch (Exception)
            {
                Regex regex = new Regex("(\\d+)", RegexOptions.IgnoreCase);
                Match match = regex.Match(id);
                if (match.Success)
                {
                    try
                    {
                        return int.Parse(match.Groups[1].ToString());
                    }
                    catch
                    {
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// None is reported only when there is no configuration at all; otherwise the configured
        /// mode is returned, which is TaskOnBranch by default.
        /// </summary>
        public ExtensionWorkingMode GetWorkingMode()
        {
            if (mBaseConfig == null)
                return ExtensionWorkingMode.None;

            return mBaseConfig.WorkingMode;
        }

        public string GetAttributePreffix()
        {
            return mBaseConfig.AttributePrefix;
        }

        /// <summary>
        /// Starts as a default configuration with prefix "scm" and mode TaskOnBranch. The branch,
        /// mode and attribute lookups all read from this field.
        /// </summary>
        protected BaseExtensionConfiguration mBaseConfig = new BaseExtensionConfiguration();

        private Codice.Client.Commands.IBaseCommands mCmd;
    }
}
