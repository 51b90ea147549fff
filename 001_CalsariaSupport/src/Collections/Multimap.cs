/*
 * Maps each key to a list of values. The first Add for a key creates its list and later ones
 * append to it, so duplicate values under one key are kept.
 */
using System.Collections.Generic; 

namespace Calsaria.Support.Collections
{
    class Multimap<T, V>
    {
        private IDictionary<T, IList<V>> multiMap = new Dictionary<T, IList<V>>();

        public void Add(T t, V value)
        {
            IList<V> values;
            if (multiMap.TryGetValue(t, out values))
            {
                //the key already has a list of values attached to it
                values.Add(value);
            }
            else
            {
                //the key does not exist in the dictionary yet
                values = new List<V>();
                values.Add(value);
                multiMap.Add(t, values);
            }
        }

        public IEnumerable<T> Keys
        {
            get { return multiMap.Keys; }
        }

        public IEnumerable<IList<V>> Values
        {
            get { return multiMap.Values; }
        }

        public int Count
        {
            // Counts keys, not values: two values under one key give 1.
            get { return multiMap.Count; }
        }

        public IList<V> this[T index]
        {
            get
            {
                IList<V> values;
                if (multiMap.TryGetValue(index, out values))
                {
                    return values;
                }
                else
                {
                    // A missing key gets a fresh empty list that is not stored, so adding to it
                    // leaves the map unchanged; only Add creates a key.
                    values = new List<V>();
                    return values;
                }
            }
        }
    }
}
