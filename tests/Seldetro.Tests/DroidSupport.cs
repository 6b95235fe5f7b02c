/*
 * Points Android resource lookup at the app's Resource class and at the Resources folder beside
 * the test binaries. It fills a new target binding registry through Setup's non-public
 * FillTargetFactories and registers it in the MvvmCross container. It then registers a fake
 * localization service whose TextSource returns "T:" plus the key, and returns that fake so
 * callers can add more behaviour.
 */
using System;
using System.IO;
using System.Reflection;
using Android.Runtime;
using MvvmCross;
using MvvmCross.Binding.Bindings.Target.Construction;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Droid;

namespace Seldetro.Tests
{
    /// <summary>The app's R class and layouts, the target bindings as Setup fills them, and a text source.</summary>
    public static class DroidSupport
    {
        public static Fake<ILocalizationService> UseDroid()
        {
            ResourceIdManager.ResourceType = typeof(Resource);
            ResourceIdManager.ResourcesDirectory = Path.Combine(AppContext.BaseDirectory, "Resources");

            var registry = new MvxTargetBindingFactoryRegistry();
            // The method is found by name, so if it is renamed GetMethod returns null and Invoke
            // throws a NullReferenceException.
            typeof(Setup).GetMethod("FillTargetFactories", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new Setup(), new object[] { registry });
            Mvx.IoCProvider.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(registry);

            var localization = Fake<ILocalizationService>.New()
                .On("get_TextSource", _ => new IndexerProvider<string, string>(key => "T:" + key));
            Mvx.IoCProvider.RegisterSingleton(localization.Object);
            return localization;
        }
    }
}
