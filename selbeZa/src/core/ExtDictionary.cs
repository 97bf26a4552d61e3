using System;
using System.Collections.Generic;

namespace selbeZa.core
{
    /// <summary>
    /// dizionario con più valori per chiave (chiavi ripetute, come nelle sezioni dei file di testo)
    /// </summary>
    public class ExtDictionary<TKey, TValue> : Dictionary<TKey, List<TValue>>
    {
        public void Add(TKey key, TValue value)
        {
            List<TValue> l;
            if (!TryGetValue(key, out l))
            {
                l = new List<TValue>();
                base.Add(key, l);
            }
            l.Add(value);
        }
    }
}
