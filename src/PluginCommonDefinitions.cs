using System;
using System.Collections;
using System.Windows.Forms;
using Codice.CM.Common;
using Codice.Utils;

namespace Codice.Client.Extension
{
    #region Delegates definitions
    //Delegate used for configuration changes
    public delegate void ConfigurationDirtyDelegate();

    //Delegate used to inform that task load has ended
    public delegate void EndTasksLoadEventDelegate();
    #endregion


    #region Enums
    /// <summary>
    /// Values are bit flags and may be combined, e.g. Operation | TaskOnBranch = 3.
    /// </summary>
    [Flags]
    public enum ExtensionCapabilities
    {
        /// <summary>
        /// Each capability takes its own bit so a combination can be tested with a bitwise AND.
        /// </summary>
        None = 0,
        Operation = 1,         // The extension is for SCM operations (like checkin)
        TaskOnBranch = 2,      // it works with tasks on branches
        TaskOnChangeset = 4,   // it works with tasks on changesets
        TaskQuery = 8,      // The extension has its own task search dialog
        TaskProvider = 16   // it loads and opens tasks
    }

    /// <summary>
    /// Not flags: exactly one mode applies at a time.
    /// </summary>
    public enum ExtensionWorkingMode
    {
        /// <summary>
        /// Zero is the default value, so an unset mode means TaskOnChangeset.
        /// </summary>
        TaskOnChangeset = 0,
        TaskOnBranch = 1,
        None = 2,
    }

    /// <summary>
    /// Result of checking whether a branch maps to an existing task.
    /// </summary>
    public enum EnumTaskStatusForBranch
    {
        NotAplicable = 0,
        Existing = 1,
        NotExisting = 2,
    }
    #endregion

    #region Interface definitions
    /// <summary>
    /// Implemented by extensions that load issues in the background.
    /// </summary>
    public interface IAsyncIssueLoad
    {
        void LoadIssues();
    }

    /// <summary>
    /// Configuration UI, persistence and help link for an extension.
    /// </summary>
    public interface IExtensionConfiguration
    {
        BaseConfigurationPanel GetConfigurationPanel();
        void SaveConfiguration();
        string GetHelpURI();
    }

    /// <summary>
    /// Host side that gives a GUI extension panels to draw into.
    /// </summary>
    public interface IExtensionContainer
    {
        Panel GetExtensionPanel();

        Panel GetToolbarPanel();
    }

    public interface IGuiExtension
    {
        void SetParentContainer(IExtensionContainer container);
    }

    /// <summary>
    /// Lets an extension report which working mode it runs in.
    /// </summary>
    public interface IMultipleWorkingMode
    {
        ExtensionWorkingMode GetWorkingMode();
    }

    public interface IOperationExtension
    {
        /// <summary>
        /// This operation is to be called during a checkin.
        /// The changesets array can have more than one element (example: a git changeset has N plastic changesets)
        /// It receives the list of tasks associated with the changesets to its creation
        /// Could be an empty list (or null). If so, the implementation has to decide what to do, 
        /// create a new task or simply don’t do anything
        /// </summary>
        bool Checkin(PlasticChangeset[] changesets, IList linkedTasks);
        void CreateChangesetTaskLink(IList changesets, IList taskIds);
        void UpdateChangesetTaskLink(PlasticChangeset changeset, IList taskIds);
        void DeleteChangesetTaskLink(long changesetId);
    }


    /// <summary>
    /// Entry contract; the returned capabilities tell the host which other interfaces to use.
    /// </summary>
    public interface IPlasticExtension
    {
        string GetName();
        ExtensionCapabilities LoadExtension();
        void UnloadExtension();
    }

    /// <summary>
    /// Tasks are looked up by full branch name within a repository.
    /// </summary>
    public interface ITaskOnBranch
    {
        PlasticTask GetTaskForBranch(string fullBranchName, string repName);
        /// <summary>
        /// Batch form of GetTaskForBranch; the hashtable is keyed per branch.
        /// </summary>
        Hashtable GetTasksForBranches(
            IList fullBranchName,
            string repName);
        void TaskActionForBranch(string fullBranchName, string repName);
        PlasticTaskConfiguration[] GetTaskConfiguration(string task);
    }

    public interface ITaskOnChangeset
    {
        /// <summary>
        /// Loads the task ids that match the given changeset filter spec.
        /// 
        /// The workspace and repository specified are the ones related to the changeset,
        /// and are the same that would be returned by the corresponding
        /// ExtensionWorkspaceInfoProvider.WorkspaceInfo.CurrentWorkspaceInfoLoaded() and
        /// ExtensionWorkspaceInfoProvider.RepositoryInfo.CurrentRepositoryInfoLoaded() methods.
        /// That way it is not needed to call any of those methods from this
        /// method else to obtain their results.
        /// 
        /// It is also garanteed that they are not null (else the method would
        /// have not been called).
        /// </summary>
        int[] GetTaskIdsForChangeset(
            WorkspaceInfo currentWkInfo,
            RepositoryInfo currentRepInfo,
            string changesetspec);

        /// <summary>
        /// Retrieves the tasks that match the given changeset filter spec.
        /// 
        /// The workspace and repository specified are the ones related to the changeset,
        /// and are the same that would be returned by the corresponding
        /// ExtensionWorkspaceInfoProvider.WorkspaceInfo.CurrentWorkspaceInfoLoaded() and
        /// ExtensionWorkspaceInfoProvider.RepositoryInfo.CurrentRepositoryInfoLoaded() methods.
        /// That way it is not needed to call any of those methods from this
        /// method else to obtain their results.
        /// 
        /// It is also garanteed that they are not null (else the method would
        /// have not been called).
        /// </summary>
        PlasticTask[] GetTasksForChangeset(
            WorkspaceInfo currentWkInfo,
            RepositoryInfo currentRepInfo,
            string changesetspec);

        /// <summary>
        /// Prefix used to name changeset attributes that hold task ids.
        /// </summary>
        string GetAttributePreffix();
    }

    /// <summary>
    /// Loads and opens tasks by id within a named repository.
    /// </summary>
    public interface ITaskProvider
    {
        PlasticTask[] LoadTask(string[] id, string repName);
        void OpenTask(string id, string repName);
    }

    public interface ITaskVerified
    {
        EnumTaskStatusForBranch GetTaskStatusForBranch(string branchName);
    }

    /// <summary>
    /// Checks that the given configuration can reach the tracker, before it is saved.
    /// </summary>
    public interface ITestConnection
    {
        void TestConnection(BaseExtensionConfiguration config);
    }
    #endregion
}
