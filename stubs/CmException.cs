// Stand-in for Codice.CM.Common.CmException of the host's Codice.CM.Common assembly: an exception
// that carries a message id and the arguments of its text.
using System;
using System.Runtime.Serialization;

namespace Codice.CM.Common
{
    [Serializable]
    public class CmException : Exception
    {
        public CmException(string messageId)
            : this(messageId, null)
        {
        }

        public CmException(string messageId, params object[] args)
            : base(messageId)
        {
            mKeyMessage = messageId;
            mArgs = args;
        }

        protected CmException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            mKeyMessage = info.GetString(KEY_MESSAGE);
            mArgs = (object[])info.GetValue(ARGS, typeof(object[]));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(KEY_MESSAGE, mKeyMessage);
            info.AddValue(ARGS, mArgs, typeof(object[]));
        }

        public string KeyMessage
        {
            get { return mKeyMessage; }
        }

        public object[] GetExceptionArguments()
        {
            return mArgs;
        }

        /// <summary>
        /// The text formatted with the arguments, or as it is when there are none.
        /// </summary>
        public string GetTextForLocalization(string text)
        {
            if (mArgs == null || mArgs.Length == 0)
                return text;

            return string.Format(text, mArgs);
        }

        const string KEY_MESSAGE = "KeyMessage";
        const string ARGS = "Args";

        string mKeyMessage;
        object[] mArgs;
    }
}
