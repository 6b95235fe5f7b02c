/*
 * JSON shape listing the event types and groups offered for group routine events.
 */
namespace Seldetro.Core.Models.GroupEvents.Wrappers
{
	using Seldetro.Core.Converters;
	using Seldetro.Core.Models.Enums;
	using Seldetro.Core.Models.Group;
	using Newtonsoft.Json;
	using global::System.Collections.Generic;

	public class GroupRoutineEventsMetadata
	{
		/// <summary>
		/// ItemConverterType applies the converter to each list element rather than to the list
		/// itself.
		/// </summary>
		[JsonProperty(ItemConverterType = typeof(StringEnumNotExistConverter))]
		public List<GroupRoutineEventType> EventTypes { get; set; }

		public List<LightGroupModel> Groups { get; set; }
	}
}
