/*
 * Picks the fragment presentation for a navigation request. The fragment is hosted by
 * StartViewModel when the requested view model flags IsNavigatedFromLogin, and by MainViewModel
 * otherwise, in content_frame in both cases.
 */
using Seldetro.Core.ViewModels;
using MvvmCross.Base;
using MvvmCross.Presenters.Attributes;
using MvvmCross.ViewModels;

namespace Seldetro.Droid.Extensions
{
    public static class CustomPresentationAttributeExtensions
    {
        public static MvxBasePresentationAttribute GetPresentationAttribute(
            this MvxViewModelRequest request, bool addMainContentToBackStack = false)
        {
            // The login path always adds the fragment to the back stack. The main path does so
            // only when the caller asks.
            if (IsNavigatedFromLogin(request))
            {
                return new MvvmCross.Platforms.Android.Presenters.Attributes.MvxFragmentPresentationAttribute(typeof(StartViewModel),
                                                                                          Resource.Id.content_frame,
                                                                                          true);
            }

            return new MvvmCross.Platforms.Android.Presenters.Attributes.MvxFragmentPresentationAttribute(typeof(MainViewModel), Resource.Id.content_frame, addMainContentToBackStack);
        }

        private static bool IsNavigatedFromLogin(MvxViewModelRequest request)
        {
            // The request must be an MvxViewModelInstanceRequest or the cast throws. The flag
            // counts only when the property exists and holds boolean true.
            var vmInstance = ((MvxViewModelInstanceRequest)request).ViewModelInstance.ToPropertyDictionary();
            return vmInstance.TryGetValue("IsNavigatedFromLogin", out var isNavigatedFromLoginModel) && isNavigatedFromLoginModel is bool viewModelFlag && viewModelFlag == true;
        }
    }
}
