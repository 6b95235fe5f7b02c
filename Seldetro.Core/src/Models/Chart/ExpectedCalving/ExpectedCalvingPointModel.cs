/*
 * Chart point extending PointModel with nullable Bred and Pregnant values, which are null when
 * unset.
 */
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Setup.Cow;

namespace Seldetro.Core.Models.Chart.ExpectedCalving
{
    public class ExpectedCalvingPointModel : PointModel
    {     
        public double? Bred { get; set; }

        public double? Pregnant { get; set; }
    }
}
