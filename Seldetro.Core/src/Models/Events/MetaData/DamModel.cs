/*
 * Identifies a dam by its integer id and its name.
 */
namespace Seldetro.Core.Models.Events.MetaData
{
	public class DamModel
	{
		public int Id { get; set; }
		public string Name { get; set; }
    }
}
