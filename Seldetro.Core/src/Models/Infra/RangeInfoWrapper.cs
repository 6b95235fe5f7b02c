/*
 * A numeric range with a color; the constructor maps minValue to StartValue and maxValue to
 * EndValue.
 */
namespace Seldetro.Core.Models.Infra
{
	public class RangeInfoWrapper
	{
		public RangeInfoWrapper(double minValue, double maxValue, string color)
		{
			StartValue = minValue;
			EndValue = maxValue;
			Color = color;
		}

		public double StartValue { get; set; }

		public double EndValue { get; set; }

		public string Color { get; set; }
	}
}
