/*
 * Caches the creator's value for each key. Lookups read without locking; on a miss, the new value
 * is published under a lock in a fresh copy of the dictionary.
 */
using System;
using System.Collections.Generic;

namespace Newtonsoft.Json.Utilities
{
  internal class ThreadSafeStore<TKey, TValue>
  {
    private Dictionary<TKey, TValue> _store;
    private readonly object _lock = new object();
    private readonly Func<TKey, TValue> _creator;

    public ThreadSafeStore(Func<TKey, TValue> creator)
    {
      if (creator == null)
        throw new ArgumentNullException(nameof (creator));
      this._creator = creator;
    }

    public TValue Get(TKey key)
    {
      if (this._store == null)
        return this.AddValue(key);
      TValue obj;
      if (!this._store.TryGetValue(key, out obj))
        return this.AddValue(key);
      return obj;
    }

    private TValue AddValue(TKey key)
    {
      // The creator runs outside the lock, so racing threads may each build a value for one key;
      // the first one stored wins.
      TValue newValue = this._creator(key);
      lock (this._lock)
      {
        if (this._store == null)
        {
          this._store = new Dictionary<TKey, TValue>();
          this._store[key] = newValue;
        }
        else
        {
          TValue obj;
          if (this._store.TryGetValue(key, out obj))
            return obj;
          // Copy-on-write means readers in Get only ever see a whole old or new dictionary, never
          // one being changed.
          Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>(this._store);
          dictionary[key] = newValue;
          this._store = dictionary;
        }
        return newValue;
      }
    }
  }
}
