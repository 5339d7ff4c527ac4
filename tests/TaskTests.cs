/*
 * Tests PlasticTask text cleaning, id-based equality and ordering, and the ExtensionServices
 * helpers for branch names, task id lists and server version text. They also cover
 * CmExtensionException message building and ExtensionCertificatePolicy. Each test builds its own
 * objects; the only shared state is VersionMarker, read once when the class is first used.
 */
using System;
using System.Collections;
using System.Reflection;

using Xunit;

namespace Codice.Client.Extension.Tests
{
    public class TaskTests
    {
        /// <summary>
        /// Reads the marker by reflection, from the non-public static field whose name ends in
        /// "_VERSION_STRING", so the test input always matches what GetConfigServer searches for.
        /// </summary>
        static readonly string VersionMarker = (string)Array.Find(
            typeof(ExtensionServices).GetFields(BindingFlags.NonPublic | BindingFlags.Static),
            f => f.Name.EndsWith("_VERSION_STRING")).GetValue(null);

        [Fact]
        public void TextSettersStripTagsAndDecodeEntities()
        {
            // Entities are decoded only once, so "&amp;amp;" ends as "&amp;". A null Description
            // becomes "", and a tag broken by a newline is still removed.
            PlasticTask task = new PlasticTask { Title = "<b>A&amp;amp;B</b>", Description = null, Status = "<i\n>open</i>" };

            Assert.Equal("A&amp;B", task.Title);
            Assert.Equal("", task.Description);
            Assert.Equal("open", task.Status);
        }

        [Fact]
        public void TasksEqualByIdAndSortByIdWithNullsFirst()
        {
            Assert.True(new PlasticTask { Id = "1", Title = "a" }.Equals(new PlasticTask { Id = "1", Title = "b" }));
            Assert.False(new PlasticTask { Id = "1" }.Equals(new PlasticTask { Id = "2" }));
            Assert.False(new PlasticTask { Id = "1" }.Equals("1"));
            // The Hashtable lookup succeeds only if GetHashCode also follows Id.
            Assert.True(new Hashtable { { new PlasticTask { Id = "1" }, "a" } }.ContainsKey(new PlasticTask { Id = "1" }));

            ArrayList tasks = new ArrayList { new PlasticTask { Id = "9" }, null, new PlasticTask { Id = "B" },
                new PlasticTask { Id = "10" }, new PlasticTask { Id = "a" } };
            // Nulls sort first. "10" before "9" shows Ids compare as text, not numbers. "a" before
            // "B" shows the comparison is not plain ordinal.
            tasks.Sort(new PlasticTaskIdComparer());

            Assert.Null(tasks[0]);
            Assert.Equal(new[] { "10", "9", "a", "B" },
                Array.ConvertAll(tasks.GetRange(1, 4).ToArray(), t => ((PlasticTask)t).Id));
        }

        [Fact]
        public void BranchNamesGiveTaskNumbersAndNames()
        {
            // The prefix matches regardless of case. The rest of the last segment must be digits,
            // otherwise the result is -1.
            Assert.Equal(123, ExtensionServices.GetTaskNumberFromBranch("/main/SCM123", "scm"));
            Assert.Equal(-1, ExtensionServices.GetTaskNumberFromBranch("/main/scm", "scm"));
            Assert.Equal(-1, ExtensionServices.GetTaskNumberFromBranch("/main/scmabc", "scm"));
            Assert.Equal(-1, ExtensionServices.GetTaskNumberFromBranch("/main/dev12", "scm"));

            // The name is the last path segment, or the whole input when there is no slash.
            Assert.Equal("scm12", ExtensionServices.GetTaskNameFromBranch("/main/scm12"));
            Assert.Equal("scm12", ExtensionServices.GetTaskNameFromBranch("scm12"));
        }

        [Fact]
        public void TaskIdsJoinAndList()
        {
            // Null ids are skipped without leaving an empty slot, so all nulls give "".
            Assert.Equal("1,3", ExtensionServices.ConcatTaskIds(new[] { "1", null, "3" }));
            Assert.Equal("", ExtensionServices.ConcatTaskIds(new string[] { null }));

            Assert.Equal(new object[] { "4", "5" }, ((ArrayList)ExtensionServices.GetTaskIds(
                new ArrayList { new PlasticTask { Id = "4" }, new PlasticTask { Id = "5" } })).ToArray());
            Assert.Null(ExtensionServices.GetTaskIds(null));
        }

        [Fact]
        public void ServerVersionIsWhatFollowsTheMarker()
        {
            string version;
            // The version is the text after the marker and its space. The result is false when the
            // marker is missing or the input is null.
            Assert.True(ExtensionServices.GetConfigServer("Server: " + VersionMarker + " 5.4", out version));
            Assert.Equal("5.4", version);
            Assert.False(ExtensionServices.GetConfigServer("Server: 5.4", out version));
            Assert.False(ExtensionServices.GetConfigServer(null, out version));
        }

        [Fact]
        public void ExceptionMessagesUseTextsAndArguments()
        {
            // A known text key such as "FIELD_EMPTY" is replaced by its text. Otherwise the
            // argument is a format string, left as is when no arguments are given.
            Assert.Equal("The field 'Name' can't be empty.", new CmExtensionException("FIELD_EMPTY", "Name").Message);
            Assert.Equal("Value 1 of 2", new CmExtensionException("Value {0} of {1}", 1, 2).Message);
            Assert.Equal("raw {0}", new CmExtensionException("raw {0}").Message);
            // The inner exception becomes {0} (type and message), and the given arguments shift to
            // {1} onward.
            Assert.Equal("Failed System.Exception: inner: abc",
                new CmExtensionException(new Exception("inner"), "Failed {0}: {1}", "abc").Message);
        }

        [Fact]
        public void CertificatesWithAProblemAreRefused()
        {
            ExtensionCertificatePolicy policy = new ExtensionCertificatePolicy();
            // Problem code 0 is accepted; the nonzero code tested here is refused.
            Assert.True(policy.CheckValidationResult(null, null, null, 0));
            Assert.False(policy.CheckValidationResult(null, null, null, -2146762495));
        }
    }
}
