/*
 * Pairs a blink selector view model with a get-only IndexerProvider, keyed and valued by string,
 * as its text source.
 */
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.LedLightning
{
    public interface IRadioBtnSetup
    {
        WorkingList.BlinkSelectorViewModel BlinkSelectorViewModel { get; set; }
        Infra.IndexerProvider<string, string> TextSource { get; }
    }
}
