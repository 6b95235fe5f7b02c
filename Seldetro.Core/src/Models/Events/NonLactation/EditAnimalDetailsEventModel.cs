/*
 * Animal-details edit event holding the changed properties as localized pairs. Its display
 * attribute has an empty key with IsList and IsDefault set.
 */
using System.Collections.Generic;
using Seldetro.Core.Infra.Attributes;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.Reports.Client;

namespace Seldetro.Core.Models.Events.NonLactation
{
    public class EditAnimalDetailsEventModel : NonLactationEventModel
    {
        [DispalyEvent("", IsDefault = true, IsList = true)]
        public List<DynamicLocalizationPairModel> AnimalModifiedProperties { get; set; }
    }
}
