using System.Collections;
using System.Collections.Generic;

namespace IniParser
{
    /// <summary>
    /// The keys of a section and their values; enumerating it gives the keys in order.
    /// </summary>
    public class KeyDataCollection : IEnumerable<string>
    {
        /// <summary>
        /// Field that holds the values by key, in the order the keys were added.
        /// </summary>
        private OrderedDictionary<string, string> _keyData;

        /// <summary>
        /// CTOR
        /// </summary>
        public KeyDataCollection()
        {
            _keyData = new OrderedDictionary<string, string>();
        }

        /// <summary>
        /// Copy CTOR: the copy changes apart from its source.
        /// </summary>
        /// <param name="ori"></param>
        public KeyDataCollection(KeyDataCollection ori)
        {
            _keyData = new OrderedDictionary<string, string>(ori._keyData);
        }

        /// <summary>
        /// Gets the value of a key, or null when there is no such key; setting it adds the key.
        /// </summary>
        public string this[string keyName]
        {
            get
            {
                string value;
                return _keyData.TryGetValue(keyName, out value) ? value : null;
            }
            set { _keyData[keyName] = value; }
        }

        /// <summary>
        /// Tells if the key is in the collection.
        /// </summary>
        public bool ContainsKey(string keyName)
        {
            return _keyData.ContainsKey(keyName);
        }

        public IEnumerator<string> GetEnumerator()
        {
            return _keyData.Keys.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
