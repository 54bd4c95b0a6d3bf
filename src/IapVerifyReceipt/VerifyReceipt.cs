/*
 * Serializable holder for a receipt verification reply: a numeric status with a detail and a
 * message, a product count and a product list. ToString writes each field as a labeled line and
 * then appends each product's own text, but only when the list is not null.
 */
using System.Collections.Generic;
using System.Text;


namespace IapVerifyReceipt
{
    [System.Serializable]
    public class VerifyReceipt
    {
        public int status;
        public string detail;

        public string message;
        public int count;
        public List<Product> product;

        public VerifyReceipt()
        {
        }

        public string ToString()
        {
            StringBuilder builder = new StringBuilder("[VerifyReceipt]\n");

            builder.Append("status: " + this.status + "\n");
            builder.Append("detail: " + this.detail + "\n");
            builder.Append("message: " + this.message + "\n");
            builder.Append("count: " + this.count + "\n");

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

}
