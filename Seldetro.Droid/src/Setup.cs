/*
 * Configures the MvvmCross Android startup for the shared core app. It widens the set of
 * assemblies searched for Android views, registers the Android implementations of the core
 * provider interfaces in the IoC container, and builds the AppCompat view presenter over that
 * widened set. It also adds custom target bindings so layouts can bind properties such as colours,
 * dates, URLs and auto-complete selections.
 */
using Android.Content;
using MvvmCross.Binding.Bindings.Target.Construction;
using System.Collections.Generic;
using System.Reflection;
using MvvmCross.ViewModels;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Presenters;
using Seldetro.Droid.CustomBinding;
using Seldetro.Core;
using Seldetro.Droid.CustomControls;
using MvvmCross.Droid.Support.V7.AppCompat;
using Seldetro.Droid.CustomControls.DateTime;
using MvvmCross;
using Seldetro.Core.IProviders;
using Android.Webkit;

namespace Seldetro.Droid
{
    public class Setup : MvxAppCompatSetup<Core.App>
    {
        protected override IEnumerable<Assembly> AndroidViewAssemblies
        {
            get
            {
                // The base assemblies are copied into a HashSet, so adding an assembly already in
                // the base set creates no duplicate entry.
                return new HashSet<Assembly>(base.AndroidViewAssemblies)
                {
                    typeof(Android.Support.Design.Widget.NavigationView).Assembly,
                    typeof(Android.Widget.Toolbar).Assembly,
                    typeof(MvvmCross.Droid.Support.V7.RecyclerView.MvxRecyclerView).Assembly,
                };
            }
        }

        protected override IMvxApplication CreateApp()
        {
            var result = base.CreateApp();

            // The lambda overloads register lazy singletons, built on first resolve. The overloads
            // that take an instance construct the provider right here, while CreateApp runs. This
            // is why the two forms are mixed below.
            Mvx.IoCProvider.RegisterSingleton<IDateTimeProvider>(() => new Droid.Provaiders.DateTimeProvider());
            Mvx.IoCProvider.RegisterSingleton<INotifyUserProvider>(() => new Droid.Provaiders.NotifyUserProvider());
            Mvx.IoCProvider.RegisterSingleton<IApplicationProvider>(() => new Droid.Provaiders.ApplicationProvider());
            Mvx.IoCProvider.RegisterSingleton<IDeviceInfoProvider>(new Droid.Provaiders.DeviceInfoProvider());
            Mvx.IoCProvider.RegisterSingleton<INetworkProvider>(new Droid.Provaiders.NetworkProvider());
            Mvx.IoCProvider.RegisterSingleton<IUDPProvider>(new Droid.Provaiders.UDPProvider());
            Mvx.IoCProvider.RegisterSingleton<IPushNotificationProvider>(new Droid.Provaiders.PushNotificationProvider());
            Mvx.IoCProvider.RegisterSingleton<IShareFileProvider>(() => new Droid.Provaiders.ShareFileProvider());
            Mvx.IoCProvider.RegisterSingleton<IFirebaseAnalyticProvider>(new Droid.Provaiders.FirebaseAnalyticProvider());
            Mvx.IoCProvider.RegisterSingleton<IResourcesProvider>(new Droid.Provaiders.ResourcesProvider());
            Mvx.IoCProvider.RegisterSingleton<IBugfenderProvider>(new Droid.Provaiders.BugfenderProvider());
            Mvx.IoCProvider.RegisterSingleton<IRaygunProvider>(new Droid.Provaiders.RaygunProvider());
            Mvx.IoCProvider.RegisterSingleton<IBluetoothProvider>(new Droid.Provaiders.BluetoothProvider());
            Mvx.IoCProvider.RegisterSingleton<INfcProvider>(new Droid.Provaiders.NfcProvider());
            Mvx.IoCProvider.RegisterSingleton<ILogFileProvider>(new Droid.Provaiders.LogFileProvider());

            // Registered last, after the providers, but still before the app created above is
            // returned to the base setup.
            Mvx.IoCProvider.RegisterSingleton<Core.Infra.Flyout.IFlyoutController>(new Infra.Flyout.FlyoutController());
            return result;
        }

        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
            // Passing the overridden property, not the base list, lets the presenter also search
            // the design, toolbar and RecyclerView assemblies added above.
            var viewPresenter = new MvxAppCompatViewPresenter(AndroidViewAssemblies);
            return viewPresenter;
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            // The base call comes first, so the default MvvmCross target factories exist before
            // the custom ones below are added.
            base.FillTargetFactories(registry);

            // Each string is the target property name written in a layout's binding expression.
            // For example, "SelectedDate" on a CustomDateTimePickerControl creates a
            // DatePickerDateTargetBinding for that control.
            registry.RegisterCustomBindingFactory<CustomDateTimePickerControl>("SelectedTime", control => new DatePickerTimeTargetBinding(control));
            registry.RegisterCustomBindingFactory<CustomDateTimePickerControl>("SelectedDate", control => new DatePickerDateTargetBinding(control));
            registry.RegisterCustomBindingFactory<LinearLayout>("ShapeBackground", view => new ShapeBackgroundBinding(view));
            registry.RegisterCustomBindingFactory<ImageView>("DrawableVectorName", imageView => new ImageViewDrawableVectorNameTargetBinding(imageView));
            registry.RegisterFactory(new MvxCustomBindingFactory<TextView>("TextColor", textView => new TextViewTextColorBinding(textView)));
            registry.RegisterFactory(new MvxCustomBindingFactory<ImageView>("TintColor", image => new ImageViewTintColorBinding(image)));
            registry.RegisterFactory(new MvxCustomBindingFactory<View>("BackgroundColorName", view => new ViewBackgroundColorBinding(view)));
            registry.RegisterFactory(new MvxCustomBindingFactory<View>("BackgroundTintColorName", view => new ViewBackgroundTintColorBinding(view)));
            registry.RegisterFactory(new MvxCustomBindingFactory<WebView>("Url", webview => new WebViewUrlTargetBinding(webview)));

            MvxAppCompatSetupHelper.FillTargetFactories(registry);
            // This one is registered through a property-info factory rather than a lambda. It
            // binds "SelectedObject" on CustomAutoCompleteTextView through the named binding type,
            // after the AppCompat helper factories.
            registry.RegisterPropertyInfoBindingFactory(
                                        typeof(CustomMvxAutoCompleteTextViewSelectedObjectTargetBinding),
                                        typeof(CustomAutoCompleteTextView),
                                        "SelectedObject");
        }
    }
}
