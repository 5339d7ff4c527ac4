using System.Collections;

namespace Codice.Client.Extension
{
    //Delegate used to honor a data request
    public delegate Hashtable RequestTaskDelegate(IList branches);

    //Delegate used to inform data has been loaded
    public delegate void TasksLoadedDelegate();
}
