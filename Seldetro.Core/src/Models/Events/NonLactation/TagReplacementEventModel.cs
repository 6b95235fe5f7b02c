/*
 * Base for the tag events, adding the tag involved. The remove and replace tag events derive from
 * it.
 */
using Seldetro.Core.Infra.Attributes;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Reports;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Events.NonLactation
{
    public class TagReplacementEventModel : NonLactationEventModel
    {
        #region Properties

        public TagModel Tag { get; set; }

        #endregion
    }
}
