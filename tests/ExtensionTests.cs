/*
 * A TestExtension records the tasks it opens and the checkins it logs. Through it the tests check
 * three things: how branch names map to tasks, how changeset attributes map to tasks, and which
 * tasks a checkin logs on in each working mode.
 */
using System.Collections;
using System.Linq;

using Codice.Client.Commands;
using Codice.CM.Common;
using Xunit;

namespace Codice.Client.Extension.Tests
{
    class TestExtension : OperationPlasticExtension
    {
        public ArrayList Opened = new ArrayList();
        public ArrayList Logged = new ArrayList();

        /// <summary>
        /// Each test picks the working mode; the attribute prefix "task" is what the changeset
        /// test's attributes rely on.
        /// </summary>
        public TestExtension(ExtensionWorkingMode mode)
        {
            mBaseConfig.WorkingMode = mode;
            mBaseConfig.AttributePrefix = "task";
        }

        public override string GetName() { return "test"; }

        public override void OpenTask(string id, string repName) { Opened.Add(id); }

        public override PlasticTask[] LoadTask(string[] ids, string repName)
        {
            // A null id gives a null task, which keeps positions aligned with ids.
            return ids.Select(id => id == null ? null : new PlasticTask { Id = id, Title = "Task " + id }).ToArray();
        }

        public override PlasticTaskConfiguration[] GetTaskConfiguration(string task) { return null; }

        protected override void LogCheckinOnTask(string taskId, PlasticChangeset cset)
        {
            // Entries read "taskId@changesetId", so the order of the log calls can be compared.
            Logged.Add(taskId + "@" + cset.Id);
        }
    }

    public class ExtensionTests
    {
        [Fact]
        public void BranchesMapToTasks()
        {
            TestExtension extension = new TestExtension(ExtensionWorkingMode.TaskOnBranch);

            // The branch prefix is not set here, so the default one applies; it matches
            // case-insensitively, and "SCM12" and "scm12" both give 12.
            Assert.Equal("12", extension.GetTaskIdForBranch("/main/SCM12", "rep"));
            Assert.Null(extension.GetTaskIdForBranch("/main/dev", "rep"));
            Assert.Equal("Task 12", extension.GetTaskForBranch("/main/scm12", "rep").Title);
            Assert.Null(extension.GetTaskForBranch("/main/dev", "rep"));

            // A branch without a task is still a key, and its value is null.
            Hashtable titles = extension.GetTasksForBranches(new[] { "/main/scm1", "/main/dev" }, "rep");
            Assert.Equal("Task 1", titles["/main/scm1"]);
            Assert.True(titles.ContainsKey("/main/dev"));
            Assert.Null(titles["/main/dev"]);
            // An empty branch list gives null, not an empty table.
            Assert.Null(extension.GetTasksForBranches(new string[0], "rep"));

            // Only branches with a task id open a task, so "/main/dev" adds nothing to Opened.
            extension.TaskActionForBranch("/main/scm7", "rep");
            extension.TaskActionForBranch("/main/dev", "rep");
            Assert.Equal(new object[] { "7" }, extension.Opened.ToArray());
        }

        [Fact]
        public void ChangesetsMapToTheTasksOfTheirAttributes()
        {
            BaseCommands commands = new BaseCommands();
            // Only the "task"-prefixed attributes of cs:5 count here: "status" fails the prefix,
            // and cs:6 is another changeset.
            commands.SetAttribute("cs:5", "task-1", "12");
            commands.SetAttribute("cs:5", "task-2", "abc");
            commands.SetAttribute("cs:5", "status", "99");
            commands.SetAttribute("cs:6", "task-1", "13");
            TestExtension extension = new TestExtension(ExtensionWorkingMode.TaskOnChangeset);
            extension.SetBaseCommands(commands);
            RepositoryInfo repository = new RepositoryInfo { Name = "rep" };

            // Ids come back as integers, and the non-numeric "abc" is dropped, which leaves {12}.
            Assert.Equal(new[] { 12 }, extension.GetTaskIdsForChangeset(new WorkspaceInfo(), repository, "cs:5"));
            Assert.Equal("12", extension.GetTasksForChangeset(new WorkspaceInfo(), repository, "cs:5").Single().Id);
        }

        [Fact]
        public void CheckinLogsOnTheTasksOfTheWorkingMode()
        {
            PlasticChangeset[] changesets = {
                new PlasticChangeset { Id = 1, Branch = "/main/scm3" },
                new PlasticChangeset { Id = 2, Branch = "/main/scm3" } };
            ArrayList linked = new ArrayList { new PlasticTask { Id = "8" }, new PlasticTask { Id = "9" } };

            TestExtension onChangeset = new TestExtension(ExtensionWorkingMode.TaskOnChangeset);
            // Changeset mode logs every linked task on every changeset, changeset by changeset:
            // 8@1, 9@1, 8@2, 9@2. The second call, with null linked tasks, adds nothing.
            Assert.True(onChangeset.Checkin(changesets, linked));
            onChangeset.Checkin(changesets, null);
            Assert.Equal(new object[] { "8@1", "9@1", "8@2", "9@2" }, onChangeset.Logged.ToArray());

            TestExtension onBranch = new TestExtension(ExtensionWorkingMode.TaskOnBranch);
            // Branch mode ignores the linked tasks and logs on task 3, taken from "/main/scm3",
            // once per changeset.
            Assert.True(onBranch.Checkin(changesets, linked));
            Assert.Equal(new object[] { "3@1", "3@2" }, onBranch.Logged.ToArray());
        }
    }
}
