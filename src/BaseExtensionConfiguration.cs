/*
 * Holds the XML-serializable settings shared by task-tracker extensions: the branch prefix, the
 * working mode, the attribute prefix and optional field mappings that copy values from a tracker
 * object onto a task. GetSubDescriptors tells the merger that mapping arrays are matched by their
 * To field when a server copy and a local copy of the settings are combined.
 */
using System.Xml;
using System.Reflection;

using System.Xml.Serialization;
using System.Collections;

using System.ComponentModel;

namespace Codice.Client.Extension
{
    [XmlType("Map")]
    public class ExtensionFieldMapping
    {
        [XmlAttribute("from"), DefaultValue("")]
        public string From = "";

        [XmlAttribute("to"), DefaultValue("")]
        public string To = "";

        [XmlAttribute("bounds"), DefaultValue("")]
        public string Bounds = "";
    }

    public class BaseExtensionConfiguration
    {
        public string BranchPrefix = "scm";
        public ExtensionWorkingMode WorkingMode = ExtensionWorkingMode.TaskOnBranch;
        public string AttributePrefix = string.Empty;

        [XmlArray("FieldMappings"), DefaultValue(null)]
        public ExtensionFieldMapping[] FieldMappings = null;

        public void SetDefaultAttributePrefix(string prefix)
        {
            // Only an empty prefix is replaced, so a value already loaded or set earlier wins over
            // the one passed in.
            if (AttributePrefix == string.Empty)
                AttributePrefix = prefix;
        }

        public virtual IList GetSubDescriptors()
        {
            IList descriptors = new ArrayList();
            descriptors.Add(new ObjectDescriptor(typeof(ExtensionFieldMapping),
                typeof(ExtensionFieldMapping).GetField("To")));
            return descriptors;
        }
    }

}
