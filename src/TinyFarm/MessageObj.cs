/*
 * Pairs a type string with an untyped data payload; both can be set.
 */
namespace TinyFarm
{
    public class MessageObj
    {
        public string type { get; set; }
        public object data { get; set; }
    }
}
