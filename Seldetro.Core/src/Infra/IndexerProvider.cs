/*
 * Exposes a function as an indexer, so provider[key] calls it on every access without caching. The
 * first type parameter is the value and the second the key.
 */
using System;

namespace Seldetro.Core.Infra
{
    public class IndexerProvider<ValuePair, KeyPair>
    {
        #region constructor
        readonly Func<KeyPair, ValuePair> _indexerAction;
        public IndexerProvider(Func<KeyPair, ValuePair> indexerAction)
        {
            this._indexerAction = indexerAction;
        }

        public ValuePair this[KeyPair index] => _indexerAction(index);
        #endregion
    }
}
