/*
 * Automatic breeding event that adds a byte BreedingNumber, limited to 0–255 and marked as the
 * default displayed field.
 */
using Seldetro.Core.Infra.Attributes;

namespace Seldetro.Core.Models.Events.Lactation
{
	public class BreedingAutomaticEventModel : BaseBreedingEventModel
	{
		[DispalyEvent("EventList_AutomaticBreedingNumber", IsDefault = true)]
		public byte BreedingNumber { get; set; }

	}
}
