/*
 * Metadata for breeding events, adding a list of sire entries.
 */
using System.Collections.Generic;

namespace Seldetro.Core.Models.Events.MetaData
{
    public class BreedingEventMetaDataModel : BaseMetadataModel
    {
        public List<SireModel> Sires { get; set; }
    }
}
