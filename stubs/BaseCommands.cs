// Stand-in for the host client's Codice.Client.Commands assembly: the commands interface, and a
// plain stand-in for the client's commands that keeps the attributes set on changesets.
using System.Collections;

using Codice.CM.Common;

namespace Codice.Client.Commands
{
    public interface IBaseCommands
    {
        IList GetTaskList(WorkspaceInfo wkInfo, RepositoryInfo repInfo,
            string changesetSpec, string attributePrefix);
    }

    public class BaseCommands : IBaseCommands
    {
        public void SetAttribute(string changesetSpec, string attributeName, string value)
        {
            mAttributes.Add(new string[] { changesetSpec, attributeName, value });
        }

        /// <summary>
        /// The values of the changeset's attributes whose names start with the prefix.
        /// </summary>
        public IList GetTaskList(WorkspaceInfo wkInfo, RepositoryInfo repInfo,
            string changesetSpec, string attributePrefix)
        {
            IList result = new ArrayList();
            foreach (string[] attribute in mAttributes)
            {
                if (attribute[0] == changesetSpec && attribute[1].StartsWith(attributePrefix))
                    result.Add(attribute[2]);
            }
            return result;
        }

        ArrayList mAttributes = new ArrayList();
    }
}
