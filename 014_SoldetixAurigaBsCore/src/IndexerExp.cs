/*
 * Dictionary-backed indexer whose constructor flags decide two things. One is whether an existing
 * key may be overwritten. The other is whether reading a missing key yields default(TValue)
 * instead of throwing IndexerKeyMissing.
 */
using System.Collections.Generic;

namespace Soldetix.Auriga.Bs.Core
{

  public sealed class IndexerExp<TIndex, TValue> : IIndexerExp<TIndex, TValue>
  {
    private readonly bool       _canUpdate;
    private readonly bool       _canReturnDefault;
    private readonly Dictionary<TIndex, TValue> _dictionary = new Dictionary<TIndex, TValue>();

    public IndexerExp (bool canUpdate = false, bool canReturnDefault = false)
    {
      _canUpdate        = canUpdate;
      _canReturnDefault = canReturnDefault;
    }

    public TValue this [TIndex index]
    {
      get
      {
        TValue  value;

        // TryGetValue leaves value at its default on a miss, so with canReturnDefault a missing
        // key reads as null or zero.
        if (!_dictionary.TryGetValue(index, out value) && !_canReturnDefault)
        {
          throw Exceptions.IndexerKeyMissing(index);
        }

        return value;
      }

      set
      {
        // Assigning a key for the first time always succeeds; assigning it again throws
        // IndexerKeyExists unless canUpdate was set.
        if (_dictionary.ContainsKey(index) && !_canUpdate)
        {
          throw Exceptions.IndexerKeyExists(index);
        }

        _dictionary[index] = value;
      }
    }

  } // class

} // namespace
