/*
 * Shows the development-environment analytic output as a bindable string. The text is read from
 * the resolved provider once, in the constructor, so later changes in the provider are not
 * reflected.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.IProviders;
using Seldetro.Core.Models.Infra;
using MvvmCross;

namespace Seldetro.Core.ViewModels.Setup;

[Versioning(ViewModelType.AnalyticPresenterViewModel, "1.0")]
public class AnalyticPresenterViewModel : BaseViewModel<InitParams>
{
    public AnalyticPresenterViewModel()
    {
        AnalyticOutput = Mvx.IoCProvider.Resolve<IDevEnvAnalyticProvider>().AnalyticOutput;
    }
    private string _analyticOutput;
    public string AnalyticOutput
    {
        get
        {
            return _analyticOutput;
        }
        set
        {
            SetProperty(ref _analyticOutput, value);
        }
    }
}
