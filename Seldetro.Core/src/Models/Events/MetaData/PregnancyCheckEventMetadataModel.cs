/*
 * Pregnancy check metadata: prior inseminations as breeding events, plus flags saying whether
 * negative, positive or uncertain results are allowed.
 */
using System.Collections.Generic;
using Seldetro.Core.Models.Events.Lactation;

namespace Seldetro.Core.Models.Events.MetaData
{
    public class PregnancyCheckEventMetadataModel : BaseMetadataModel
    {
        public List<BreedingEventModel> Inseminations { get; set; }

        public bool AllowedNegative { get; set; }

        public bool AllowedPositive { get; set; }

        public bool AllowedUncertain { get; set; }
    }
}
