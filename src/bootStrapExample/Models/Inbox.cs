/*
 * A message sent from Sender to Receiver, with a Reply stored beside it.
 */
namespace bootStrapExample.Models
{
    public class Inbox
    {
        public int Id { get; set; }
        public string Sender { get; set; }
        public string Receiver { get; set; }
        public string Message { get; set; }
        public string Reply { get; set; }
    }
}
