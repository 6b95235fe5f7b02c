/*
 * Named milestone event whose constructor sets the inherited CanBeEmpty to true.
 */
namespace Seldetro.Core.Models.Events.Lactation
{
	public class MilestoneEventModel : LactationEventModel
	{
        public string Name { get; set; }

		public MilestoneEventModel()
		{
			CanBeEmpty = true;
		}
	}
}
