// Replacement of MvvmCross (application and app start), written from Seldetro's callers.
using System;
using System.Threading.Tasks;
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels
{
    public interface IMvxApplication
    {
        void Initialize();
    }

    public interface IMvxAppStart
    {
        Task Start();
    }

    /// <summary>
    /// Initialize registers the app's services; RegisterAppStart makes <see cref="IMvxAppStart"/> resolvable.
    /// </summary>
    public class MvxApplication : IMvxApplication
    {
        public virtual void Initialize()
        {
        }

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
        {
            Mvx.IoCProvider.RegisterSingleton<IMvxAppStart>(new MvxAppStart<TViewModel>());
        }
    }

    public class MvxAppStart<TViewModel> : IMvxAppStart where TViewModel : IMvxViewModel
    {
        public Type ViewModelType => typeof(TViewModel);

        public Task Start()
        {
            return Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate(typeof(TViewModel));
        }
    }
}
