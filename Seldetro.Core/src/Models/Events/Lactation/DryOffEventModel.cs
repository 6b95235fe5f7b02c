using Seldetro.Core.Infra.Attributes;

namespace Seldetro.Core.Models.Events.Lactation
{
	public class DryOffEventModel : LactationEventModel
	{

		/// <summary>
		/// Group
		/// </summary>
		public int? DestinationGroup { get; set; }

        /// <summary>
        /// Amount of days in Pregnancy stage. IFN0026
        /// </summary>
		[DispalyEvent("EventList_DaysInPregnancy", IsDefault = true)]
		public int? DaysPregnant { get; set; }
	}
}
