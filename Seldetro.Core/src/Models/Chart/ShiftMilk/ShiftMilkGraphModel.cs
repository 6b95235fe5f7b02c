/*
 * Shift milk series; its string SeriesName hides the inherited enum SeriesName.
 */
using Seldetro.Core.Models.Chart.Enums;

namespace Seldetro.Core.Models.Chart.ShiftMilk
{
	public class ShiftMilkGraphModel : StandardGraphModel
	{
		public string SeriesName { get; set; }
		public SeriesNames ShiftName { get; set; }
	}
}
