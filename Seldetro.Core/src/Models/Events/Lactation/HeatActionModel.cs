/*
 * Heat action event type that adds no members to BaseEventModel.
 */
namespace Seldetro.Core.Models.Events.Lactation
{
	public class HeatActionModel : BaseEventModel
	{
	}
}
