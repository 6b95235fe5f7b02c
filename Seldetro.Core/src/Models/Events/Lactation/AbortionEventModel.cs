using Seldetro.Core.Infra.Attributes;

namespace Seldetro.Core.Models.Events.Lactation
{
	/// <summary>
	/// Abortion that starts a new lactation, shown in the event list by its new lactation number.
	/// </summary>
	public class AbortionEventModel : LactationEventModel
	{
		/// <summary>
		/// Group
		/// </summary>
		public int? DestinationGroup { get; set; }

		/// <summary>
		/// The new lactation number of the Cow. IFN0026
		/// </summary>
		[DispalyEvent("EventList_DaysNewLactationNumber", IsDefault = true)]
		public int NewLactationNumber { get; set; }

	}
}
