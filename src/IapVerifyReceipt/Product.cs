/*
 * Serializable receipt product whose ToString lists product_id, tid and charge_amount, each on its
 * own "name: value" line under a "[Product]" header.
 */
using System.Text;

namespace IapVerifyReceipt
{
    /// <summary>
    /// One product of a receipt verification reply.
    /// </summary>
    [System.Serializable]
    public class Product
    {
        public string product_id;
        public string tid;
        public long charge_amount;

        public Product()
        {
        }

        public string ToString()
        {
            StringBuilder builder = new StringBuilder("[Product]\n");

            builder.Append("product_id: " + this.product_id + "\n");
            builder.Append("tid: " + this.tid + "\n");
            // Every appended line ends in a newline, so the result ends with one too.
            builder.Append("charge_amount: " + this.charge_amount + "\n");

            return builder.ToString();
        }
    }
}
