// Replacement of MvvmCross's Android platform (presenter contract), written from Seldetro's callers.
using MvvmCross.Presenters;

namespace MvvmCross.Platforms.Android.Presenters
{
    public interface IMvxAndroidViewPresenter : IMvxViewPresenter
    {
    }
}
