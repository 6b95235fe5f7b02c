/*
 * Detail row whose Value is a DynamicLocalizationModel, bound by default name matching.
 */
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.Details.AnimalDetailModels
{
    public class DetailDynamicLocalizationModel : AnimalDetailModel
    {
		public DynamicLocalizationModel Value { get; set; }
   }
}
