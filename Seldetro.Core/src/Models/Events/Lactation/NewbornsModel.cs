using System.Collections.Generic;
using Seldetro.Core.Converters;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events.MetaData;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Events.Lactation
{
	/// <summary>
	/// One calf recorded in a calving event.
	/// </summary>
	public class NewbornsModel
	{
		/// <summary>
		/// Field for IFN0022 and IFN0023
		/// </summary>
		[JsonConverter(typeof(StringEnumNotExistConverter))]
		public Condition Condition { get; set; }

		/// <summary>
		/// Field for IFN0022 and IFN0023
		/// </summary>
		[JsonConverter(typeof(StringEnumNotExistConverter))]
		public Sex? Sex { get; set; }

		public string AnimalName { get; set; }

		/// <summary>
		/// ORN of the newborn [IFN0021]
		/// </summary>
		public string Orn { get; set; }

		/// <summary>
		/// Group chosen for this calf, picked from Groups.
		/// </summary>
		public int? DestinationGroup { get; set; }

		public List<GroupsMetaDataModel> Groups { get; set; }

		//Used only in NewBornEventView
		public bool IsDeleted { get; set; }

		//Used only for presentation
		public int Index { get; set; }
	}
}
