/*
 * Serializable product record whose ToString builds a multi-line text under a "[Product]" header,
 * one "name: value" line per field, and appends the status text when there is one.
 */
using System.Text;

namespace IapResponse
{
    /// <summary>
    /// One product of a store reply. status is filled only by consume replies.
    /// </summary>
    [System.Serializable]
    public class Product
    {
        public string id;
        public string type;
        public string kind;
        public int validity;
        public double price;
        public Status status;

        public Product()
        {
        }

        public string ToString()
        {
            StringBuilder builder = new StringBuilder("[Product]\n");

            builder.Append("id: " + this.id + "\n");
            builder.Append("type: " + this.type + "\n");
            builder.Append("kind: " + this.kind + "\n");
            builder.Append("validity: " + this.validity + "\n");
            builder.Append("price: " + this.price + "\n");

            // A null status adds nothing, so the text then ends with the price line.
            if (this.status != null)
            {
                builder.Append(this.status.ToString());
            }

            return builder.ToString();
        }
    }
}
