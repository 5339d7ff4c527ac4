/*
 * Tracker has a nested object, an array field, an array property, a list and a null member.
 * Against it the tests check that MapTaskFields copies tracker paths onto a PlasticTask, and which
 * paths ObjectSolver.SetValue accepts or refuses.
 */
using System;
using System.Collections;

using Xunit;

namespace Codice.Client.Extension.Tests
{
    public class FieldMappingTests
    {
        public class Tracker
        {
            public Fields Fields = new Fields();
            public string[] LabelsField = { "a", "b" };
            public string[] Tags { get { return new[] { "x", "y" }; } }
            public ArrayList Notes = new ArrayList { "n0", "n1" };
            public Fields Missing = null;
        }

        public class Fields
        {
            public string Summary = "Sum";
            public int Priority = 3;
        }

        internal static ExtensionFieldMapping Map(string from, string to)
        {
            return new ExtensionFieldMapping { From = from, To = to };
        }

        [Fact]
        public void MappingsCopyTrackerPathsOntoTheTask()
        {
            // The int Priority 3 ends up as the string "3" in Id. The path "Nothing" resolves to
            // nothing, so RepName keeps its null value and the other mappings still apply.
            BaseExtensionConfiguration config = new BaseExtensionConfiguration { FieldMappings = new[] {
                Map("Fields.Summary", "Title"), Map("LabelsField[1]", "Description"), Map("Tags[1]", "Status"),
                Map("Notes[0]", "Owner"), Map("Fields.Priority", "Id"), Map("Nothing", "RepName") } };
            PlasticTask task = new PlasticTask();

            // Each mapping reads its From path on the tracker and writes the value to its To
            // member on the task.
            ExtensionServices.MapTaskFields(new Tracker(), task, config);

            Assert.Equal("Sum", task.Title);
            Assert.Equal("b", task.Description);
            Assert.Equal("y", task.Status);
            Assert.Equal("n0", task.Owner);
            Assert.Equal("3", task.Id);
            Assert.Null(task.RepName);
        }

        [Fact]
        public void SetValueSetsNullAndRefusesPathsItCannotSet()
        {
            Tracker tracker = new Tracker();

            // SetValue throws on an empty path, an unknown member and a null object partway along
            // the path. It also throws on an index into an ArrayList, although MapTaskFields reads
            // "Notes[0]" without trouble.
            Assert.Contains("Invalid property",
                Assert.Throws<Exception>(() => ObjectSolver.SetValue(tracker, "", "v")).Message);
            Assert.Contains("'Nothing' not found",
                Assert.Throws<Exception>(() => ObjectSolver.SetValue(tracker, "Nothing", "v")).Message);
            Assert.Contains("Null value for property 'Missing'",
                Assert.Throws<Exception>(() => ObjectSolver.SetValue(tracker, "Missing.Summary", "v")).Message);
            Assert.Contains("the target is not an array",
                Assert.Throws<Exception>(() => ObjectSolver.SetValue(tracker, "Notes[0]", "v")).Message);

            // An element of an array field can be set.
            ObjectSolver.SetValue(tracker, "LabelsField[0]", "z");
            Assert.Equal("z", tracker.LabelsField[0]);

            PlasticTask task = new PlasticTask { RepName = "r" };
            // Null is a valid value, both on nested tracker fields and on task members.
            ObjectSolver.SetValue(tracker, "Fields.Summary", null);
            ObjectSolver.SetValue(task, "RepName", null);
            Assert.Null(tracker.Fields.Summary);
            Assert.Null(task.RepName);
        }
    }
}
