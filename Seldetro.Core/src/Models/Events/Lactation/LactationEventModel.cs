/*
 * Base for lactation events; its constructor only calls the BaseEventModel constructor.
 */
namespace Seldetro.Core.Models.Events.Lactation
{
	public class LactationEventModel : BaseEventModel
	{
		public LactationEventModel() : base()
		{
		}
	}
}
