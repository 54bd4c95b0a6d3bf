/*
 * Models for a billing reply. ResponseCodes groups code strings for purchase, consume and
 * purchase-history results, and the serializable Status, Result and Response classes hold parsed
 * reply fields. Response nests one Result, and Result holds a list of Product entries. Each
 * ToString builds labeled multi-line text: Response appends its Result's text, and Result appends
 * each product's text.
 */
using System.Collections.Generic;
using System.Text;

namespace IapResponse
{
    /// <summary>
    /// Codes are compared as strings, not numbers. The consume and history groups use letter
    /// prefixes, so values such as "SP00" cannot be parsed as integers.
    /// </summary>
    public class ResponseCodes
    {
        /// 구매 관리   
        public const string BILLING_RESPONSE_RESULT_OK = "0000";
        public const string BILLING_RESPONSE_RESULT_USER_CANCELED = "9100";

        /// 소비 관리
        public const string BILLING_RESPONSE_CONSUME_SUCCESS = "SP00";
        public const string BILLING_RESPONSE_CONSUME_ITEM_LACK = "SP01";
        public const string BILLING_RESPONSE_CONSUME_NO_ITEM = "SP02";

        /// 구매 이력 조회
        public const string BILLING_RESPONSE_HISTORY_SUCCESS = "PH00";
        public const string BILLING_RESPONSE_HISTORY_NO_HISTORY = "PH01";
        public const string BILLING_RESPONSE_HISTORY_EXPIRE = "PH02";
        public const string BILLING_RESPONSE_HISTORY_CANNOT_TEXT = "PH03";
    }

    [System.Serializable]
    public class Status
    {
        public string code;
        public string message;

        public Status()
        {
        }

        public string ToString()
        {
            StringBuilder builder = new StringBuilder("[Status]\n");

            builder.Append("code: " + this.code + "\n");
            builder.Append("message: " + this.message + "\n");

            return builder.ToString();
        }
    }

    [System.Serializable]
    public class Result
    {
        public string message;
        public string code;
        public string txid;
        public string receipt;
        public int count;
        /// <summary>
        /// May be null when the reply has no product list, so ToString checks for null before it
        /// iterates.
        /// </summary>
        public List<Product> product;

        public Result()
        {
        }

        public string ToString()
        {
            StringBuilder builder = new StringBuilder("[Result]\n");

            builder.Append("message: " + this.message + "\n");
            builder.Append("code: " + this.code + "\n");
            builder.Append("txid: " + this.txid + "\n");
            builder.Append("receipt: " + this.receipt + "\n");
            builder.Append("count: " + this.count + "\n");

            // Each product's text is appended in list order right after the count line, with no
            // separator added here.
            if (this.product != null)
            {
                foreach (var list in this.product)
                {
                    builder.Append(list.ToString());
                }
            }

            return builder.ToString();
        }
    }

    [System.Serializable]
    public class Response
    {
        public string api_version;
        public string identifier;
        public string method;
        public IapResponse.Result result;

        public Response()
        {
        }

        public string ToString()
        {
            StringBuilder builder = new StringBuilder("[Response]\n");

            builder.Append("api_version: " + this.api_version + "\n");
            builder.Append("identifier: " + this.identifier + "\n");
            builder.Append("method: " + this.method + "\n");

            // A blank line separates the Result block from the header fields. With a null result,
            // the output ends after the method line.
            if (this.result != null)
            {
                builder.Append("\n" + this.result.ToString());
            }

            return builder.ToString();
        }
    }

}
