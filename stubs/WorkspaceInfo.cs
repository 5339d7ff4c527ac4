// Stand-in for WorkspaceInfo and RepositoryInfo of the host's Codice.CM.Common assembly: the name
// of a workspace and of a repository.
namespace Codice.CM.Common
{
    public class WorkspaceInfo
    {
        public string Name;
    }

    public class RepositoryInfo
    {
        public string Name;
    }
}
