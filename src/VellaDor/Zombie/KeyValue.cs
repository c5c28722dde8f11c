/*
 * Mutable string pair whose fields start as empty strings rather than null.
 */
namespace VellaDor.Zombie
{
    public class KeyValue 
    {
        public string key = string.Empty;
        public string value = string.Empty;

        public KeyValue()
        {
        }

        public KeyValue(string key, string value)
        {
            this.key = key;
            this.value = value;
        }




    }
}
