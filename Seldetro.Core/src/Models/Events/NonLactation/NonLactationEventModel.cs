/*
 * Intermediate base for non-lactation events, adding nothing beyond BaseEventModel.
 */
namespace Seldetro.Core.Models.Events.NonLactation
{
    public class NonLactationEventModel : BaseEventModel
    {
        #region Constructor

        public NonLactationEventModel()
        {
            
        }

        #endregion
    }
}
