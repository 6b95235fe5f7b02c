using Seldetro.Core.Infra.Attributes;

namespace Seldetro.Core.Models.Events.Lactation
{
	/// <summary>
	/// Abortion that keeps the current lactation, shown by its days in lactation.
	/// </summary>
	public class AbortionSameLactationEventModel : LactationEventModel
	{
		/// <summary>
		/// Group
		/// </summary>
		public int? DestinationGroup { get; set; }

		/// <summary>
		/// Amount of days in the current lactation. IFN0026
		/// </summary>
		[DispalyEvent("DaysInLactationCalculation", IsDefault = true)]
		public int DaysInLactation { get; set; }

	}
}
