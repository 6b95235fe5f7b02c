/*
 * Two JSON data shapes for a group routine event with the same fields: an id, an event type, a
 * start time and the groups it applies to.
 */
namespace Seldetro.Core.Models.GroupEvents
{
	using Seldetro.Core.Converters;
	using Seldetro.Core.Models.Enums;
	using Seldetro.Core.Models.Group;
	using Newtonsoft.Json;
	using global::System;
	using global::System.Collections.Generic;

	public class GroupRoutineEvent
	{
		public int Id { get; set; }

		[JsonConverter(typeof(StringEnumNotExistConverter))]
		public GroupRoutineEventType GroupEventType { get; set; }

		/// <summary>
		/// Serialized through SecondsToTimeSpanConverter instead of the default TimeSpan handling.
		/// </summary>
		[JsonConverter(typeof(SecondsToTimeSpanConverter))]
		public TimeSpan StartTime { get; set; }

		public List<LightGroupModel> Groups { get; set; }
	}

	/// <summary>
	/// Same members and converters as GroupRoutineEvent, kept as a separate type.
	/// </summary>
	public class ModifyGroupRoutineEvent
	{
		public int Id { get; set; }

		[JsonConverter(typeof(StringEnumNotExistConverter))]
		public GroupRoutineEventType GroupEventType { get; set; }

		[JsonConverter(typeof(SecondsToTimeSpanConverter))]
		public TimeSpan StartTime { get; set; }

		public List<LightGroupModel> Groups { get; set; }
	}
}
