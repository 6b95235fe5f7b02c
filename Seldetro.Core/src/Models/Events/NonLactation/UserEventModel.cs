/*
 * User event that adds nothing to the non-lactation base except an empty constructor.
 */
using Seldetro.Core.Infra.Attributes;

namespace Seldetro.Core.Models.Events.NonLactation
{
    public class UserEventModel : NonLactationEventModel
    {
        #region Constructor

        public UserEventModel()
        {
            
        }

        #endregion
    }
}
