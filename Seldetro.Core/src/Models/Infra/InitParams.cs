/*
 * Parameter bag for navigation, carrying JSON text, simple values, an entity id, allowed groups
 * and a navigation target; the generic subclass adds one typed parameter.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Group;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Infra
{
	public class InitParams
	{
		public string JsonParams { get; set; }

		public string StringValue { get; set; }

		public bool BooleanValue { get; set; }

		public int EntityId { get; set; }

		public List<LightGroupModel> WhiteListGroups { get; set; }

		[JsonConverter(typeof(StringEnumNotExistConverter))]
		public Navigation NavigationParams { get; set; }
	}

	public class InitParamsWithType<T> : InitParams
	{
		public T Paramater { get; set; }
	}
}
