using Seldetro.Core.Infra.Attributes;
using Seldetro.Core.Models.Events.MetaData;

namespace Seldetro.Core.Models.Events.Lactation
{
	/// <summary>
	/// Shared base for breeding events; sire number and name are read through Sire and are null
	/// when no sire is set.
	/// </summary>
	public abstract class BaseBreedingEventModel : LactationEventModel
	{
		[DispalyEvent("EventList_BullNumber")]
		public string SireNumber => Sire?.Number;

		[DispalyEvent("EventList_BullName")]
		public string SireName => Sire?.Name;

		/// <summary>
		/// The bull used to breed the cow with Id: "LactationEventModel.AnimalId"
		/// </summary>
		public SireModel Sire { get; set; }

		/// <summary>
		/// Days from the previous breeding. IFN0026
		/// </summary>
		[DispalyEvent("EventList_Interval")]
		public int? Interval { get; set; }
	}
}
