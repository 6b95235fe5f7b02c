/*
 * Pregnancy check event whose result is always Positive. The value is computed, excluded from
 * JSON, and marked as the default displayed field.
 */
using Seldetro.Core.Infra.Attributes;
using Seldetro.Core.Models.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Events.Lactation
{
	public class PositivePregnancyCheckEventModel : LactationEventModel
	{
		[JsonIgnore]
		[DispalyEvent("EventList_PregnancyCheckResult", IsDefault = true)]
		public PregnancyCheckResult PregnancyCheckResult => PregnancyCheckResult.Positive;
	}
}
