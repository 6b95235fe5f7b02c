/*
 * Pairs a preformatted display string with an icon key for one KPI tile. Both the cow-count and
 * milk-yield view models use it, and neither value changes after construction.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Models.Terminal.MilkingEffectiveness;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.Terminal.MilkingEffectiveness.Wrappers
{
    public class CowsKpiItemWrapper
    {
        #region Public Properties

        /// <summary>
        /// Already formatted by the caller, including any unit. No conversion happens here.
        /// </summary>
        public string Value{ get; }
        public string Icon { get; }
        #endregion

        #region ctor

        public CowsKpiItemWrapper(string value, string icon)
        {
            Value = value;
            Icon = icon;
        }
        #endregion
    }
}
