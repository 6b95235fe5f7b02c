/*
 * Identifies an animal for navigation by its entity id and name.
 */
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Infra
{
	public class NavigationAnimalModel
	{
		public int EntityId { get; set; }

		public string EntityName { get; set; }
	}
}
