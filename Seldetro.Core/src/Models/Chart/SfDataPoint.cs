/*
 * A point for chart drawing at a date, holding either one value or a high and low pair.
 */
using System;
using Seldetro.Core.Models.Chart.Enums;

namespace Seldetro.Core.Models.Chart
{
    public class SFDataPoint
    {
        public SFDataPoint(DateTime xVal, double yVal)
        {
            Date = xVal;
            Data = yVal;
        }

        /// <summary>
        /// Data is set equal to High, so a range point still has a single Data value.
        /// </summary>
        public SFDataPoint(DateTime xVal, double high, double low)
        {
            Date = xVal;
            Data = High = high;
            Low = low;
        }

        public double Data { get; set; }

        public double High { get; set; }

        public double Low { get; set; }

        public DateTime Date { get; set; }

        public SeriesNames SeriesName { get; set; }
    }

}
