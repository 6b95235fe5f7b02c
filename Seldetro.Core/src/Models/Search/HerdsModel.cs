using System.Collections.Generic;

namespace Seldetro.Core.Models.Search
{
    /// <summary>
    /// Holds a list of herd names.
    /// </summary>
    public class HerdsModel
    {
        public List<string> Herds { get; set; }
    }
}
