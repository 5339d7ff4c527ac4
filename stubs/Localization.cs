// Stand-in for Codice.CM.Common.Localization of the host's Codice.CM.Common assembly: the texts of
// the keys this library uses, and the culture hand-over to worker threads.
using System.Collections;
using System.Threading;

namespace Codice.CM.Common
{
    public class Localization
    {
        /// <summary>
        /// A key without a text gives "".
        /// </summary>
        public static string GetString(string key)
        {
            string text = key == null ? null : mTexts[key] as string;
            return text == null ? string.Empty : text;
        }

        /// <summary>
        /// The new thread takes the calling thread's culture and UI culture.
        /// </summary>
        public static void SetThreadCulture(Thread thread)
        {
            thread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
        }

        static Hashtable mTexts = new Hashtable
        {
            { "TEST_CONNECTION_SUCCESS", "The connection test succeeded." },
            { "TEST_CONNECTION_FAILED", "The connection test failed: {0}" },
            { "FIELD_EMPTY", "The field '{0}' can't be empty." },
            { "BRANCH_PREFIX_MISSING", "The branch prefix is missing." },
            { "ASSEMBLY_DIFFERENT_LOCATION",
                "The extension settings can't be read: the assembly {0} is expected at {1}." },
        };
    }
}
