/*
 * Animal lookup lists for cows, adding the list of sires.
 */
using System.Collections.Generic;
using Seldetro.Core.Models.Events.MetaData;

namespace Seldetro.Core.Models.Cows
{
    public class CowsMetadata : AnimalsMetadata
    {
        public List<SireModel> SireList;
    }
}
