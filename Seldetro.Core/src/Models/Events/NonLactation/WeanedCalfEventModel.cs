/*
 * Weaned-calf event derived straight from BaseEventModel, adding only an empty constructor.
 */
using Seldetro.Core.Infra.Attributes;
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.Events.NonLactation
{
    public class WeanedCalfEventModel : BaseEventModel
    {
        #region Constructor

        public WeanedCalfEventModel()
        {
            
        }

        #endregion
    }
}
