// Replacement of MvvmCross's Android platform (AppCompat setup), written from Seldetro's callers.
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    public abstract class MvxAppCompatSetup<TApplication> : MvxAndroidSetup<TApplication>
        where TApplication : class, IMvxApplication
    {
    }

    /// <summary>
    /// The AppCompat widgets here (MvxAppCompatSpinner, the recycler) bind through their properties and the
    /// default view bindings, so there is nothing more to register.
    /// </summary>
    public static class MvxAppCompatSetupHelper
    {
        public static void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
        }
    }
}
