// Replacement of MvvmCross (Mvx static entry point), written from Seldetro's callers.
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class Mvx
    {
        private static IMvxIoCProvider _ioCProvider;

        /// <summary>
        /// The app-wide container; created on first use, replaced by <see cref="MvxIoCProvider.Initialize"/>.
        /// </summary>
        public static IMvxIoCProvider IoCProvider
        {
            get { return _ioCProvider ?? MvxIoCProvider.Initialize(); }
            internal set { _ioCProvider = value; }
        }
    }
}
