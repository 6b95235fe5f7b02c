using Seldetro.Core.Infra.Attributes;

namespace Seldetro.Core.Models.Events.Lactation
{
	/// <summary>
	/// Manually recorded breeding, shown by its breeding number.
	/// </summary>
	public class BreedingEventModel : BaseBreedingEventModel
	{
        /// <summary>
        /// how many times the cow is inseminated to Bull
        /// </summary>
		[DispalyEvent("EventList_BreedingNumber", IsDefault = true)]
		public byte BreedingNumber { get; set; }
	}
}
