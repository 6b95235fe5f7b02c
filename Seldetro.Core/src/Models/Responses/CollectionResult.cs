/*
 * Holds one page of results with its offset, limit and total count.
 */
using System.Collections.Generic;

namespace Seldetro.Core.Models.Responses
{
    public class CollectionResult<T>
    {
        public int offset { get; set; }
        public int limit { get; set; }
        public int total { get; set; }

        public List<T> Result { get; set; }
    }
}
