/*
 * Serializable data holder for an error reply with a request id, an error code and a message.
 * ToString renders the three fields as labeled lines under an "[Error]" header.
 */
using System.Text;

namespace IapError
{
    [System.Serializable]
    public class Error
    {
        public string requestId;
        public string errorCode;
        public string errorMessage;

        public Error()
        {
        }

        public string ToString()
        {
            StringBuilder builder = new StringBuilder("[Error]\n");

            builder.Append("requestId: " + this.requestId + "\n");
            builder.Append("errorCode: " + this.errorCode + "\n");
            builder.Append("errorMessage: " + this.errorMessage + "\n");

            return builder.ToString();
        }
    }
}
