/*
 * Shift milk chart response whose Series hides the inherited series list with shift-specific
 * items.
 */
using System.Collections.Generic;

namespace Seldetro.Core.Models.Chart.ShiftMilk
{
	public class ShiftMilkGraphResultModel : CowGraphResultModel
	{
		public List<ShiftMilkGraphModel> Series { get; set; }
	}
}
