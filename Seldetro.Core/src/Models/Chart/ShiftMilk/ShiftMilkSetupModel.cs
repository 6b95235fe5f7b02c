/*
 * Setup for the shift milk chart: the inherited event setup plus which named series are selected.
 */
using System.Collections.Generic;
using Seldetro.Core.Models.Chart.Setup;

namespace Seldetro.Core.Models.Chart.ShiftMilk
{
    public class ShiftMilkSetupModel : BaseSetupModel
    {
        public List<ShiftMilkSetupSeries> Series { get; set; }
    }

    /// <summary>
    /// One series entry in that setup, identified by name.
    /// </summary>
    public class ShiftMilkSetupSeries
    {
        public string Name { get; set; }

        public bool IsSelected { get; set; }
    }
}
