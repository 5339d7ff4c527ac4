/*
 * Orders tasks by id as text, ignoring case. Nulls and objects that are not tasks sort before
 * tasks and count as equal to each other.
 */
using Codice.Client.Extension;
using System.Collections;

namespace Codice.Client.Extension
{
    public class PlasticTaskIdComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            PlasticTask taskX = x as PlasticTask;
            PlasticTask taskY = y as PlasticTask;
            if (taskX == null)
            {
                if (taskY == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (taskY == null)
                {
                    return 1;
                }
                else
                    return mStrComparer.Compare(taskX.Id, taskY.Id);
            }
        }

        CaseInsensitiveComparer mStrComparer = new CaseInsensitiveComparer();
    }
}
