// Replacement of MvvmCross's Android platform (the app's setup), written from Seldetro's callers.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Base;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Core
{
    /// <summary>
    /// Run once (through <see cref="MvxAndroidSetupSingleton"/>): registers the platform's services in the
    /// container (main-thread dispatcher, messenger, navigation, current activity, target bindings), creates
    /// the app (CreateApp) and initializes it, fills the target bindings (FillTargetFactories), learns the value
    /// converters of the app's and the view assemblies, and registers the presenter (CreateViewPresenter).
    /// </summary>
    public abstract class MvxAndroidSetup
    {
        protected virtual IEnumerable<Assembly> AndroidViewAssemblies => new[] { GetType().Assembly, typeof(MvxAndroidSetup).Assembly }.Distinct();

        protected abstract IMvxApplication CreateApp();

        protected virtual IMvxAndroidViewPresenter CreateViewPresenter()
        {
            return new MvxAppCompatViewPresenter(AndroidViewAssemblies);
        }

        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            MvxAndroidBindingDefaults.Fill(registry);
        }

        internal void Initialize()
        {
            var ioc = Mvx.IoCProvider;
            ioc.RegisterSingleton<IMvxMainThreadAsyncDispatcher>(new MvxAndroidMainThreadDispatcher());
            ioc.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            ioc.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService());
            ioc.RegisterSingleton<IMvxAndroidCurrentTopActivity>(new MvxAndroidCurrentTopActivity());
            var registry = new MvxTargetBindingFactoryRegistry();
            ioc.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(registry);

            var app = CreateApp();
            ioc.RegisterSingleton(app);
            app.Initialize();

            FillTargetFactories(registry);
            MvxValueConverterLookup.AddAssemblies(new[] { app.GetType().Assembly }.Concat(AndroidViewAssemblies));

            var presenter = CreateViewPresenter();
            ioc.RegisterSingleton(presenter);
            ioc.RegisterSingleton<IMvxViewPresenter>(presenter);
        }
    }

    public abstract class MvxAndroidSetup<TApplication> : MvxAndroidSetup
        where TApplication : class, IMvxApplication
    {
        protected override IMvxApplication CreateApp()
        {
            return Mvx.IoCProvider.IoCConstruct<TApplication>();
        }
    }
}
