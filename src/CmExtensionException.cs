/*
 * Exception for extension errors whose message is a localization key with format arguments.
 * Message looks the key up. When localized text exists, the base class formats it; otherwise the
 * key itself is used as the format string with the stored arguments, or returned as is when there
 * are none.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

using Codice.CM.Common;

namespace Codice.Client.Extension
{
    [Serializable]
    public class CmExtensionException : CmException
    {
        public override string Message
        {
            get
            {
                // An empty lookup result is treated as having no localized text.
                string message = Localization.GetString(KeyMessage);

                if (message != "")
                {
                    return GetTextForLocalization(message);
                }

                object[] exceptionArguments = GetExceptionArguments();

                if (exceptionArguments != null)
                {
                    return string.Format(KeyMessage, exceptionArguments);
                }

                return KeyMessage;
            }
        }

        public CmExtensionException(string messageId)
            : base(messageId)
        {
        }

        public CmExtensionException(string messageId, params object[] param)
            : base(messageId, param)
        {
        }

        /// <summary>
        /// The inner exception becomes the only format argument, so a "{0}" in the message text
        /// shows it.
        /// </summary>
        public CmExtensionException(Exception innerException, string messageId)
            : base(messageId, new object[] { innerException })
        {
        }

        /// <summary>
        /// The inner exception is the first format argument and the params follow it.
        /// </summary>
        public CmExtensionException(Exception innerException, string messageId, params object[] param)
            : base(messageId, new object[] { innerException }.Concat(param).ToArray())
        {
        }

        public CmExtensionException(SerializationInfo info, StreamingContext context)
            : base( info, context )
        {
        }
    }
}
