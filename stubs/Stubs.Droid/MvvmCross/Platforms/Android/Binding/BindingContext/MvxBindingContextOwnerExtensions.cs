// Replacement of MvvmCross's Android platform (BindingInflate and binding sets on binding context owners), written from Seldetro's callers.
using Android.Views;
using MvvmCross.Binding.BindingContext;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public static class MvxBindingContextOwnerExtensions
    {
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup = null)
        {
            return AndroidContext(owner).BindingInflate(resourceId, viewGroup);
        }

        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            return AndroidContext(owner).BindingInflate(resourceId, viewGroup, attachToRoot);
        }

        public static MvxFluentBindingDescriptionSet<TTarget, TSource> CreateBindingSet<TTarget, TSource>(this IMvxBindingContextOwner owner)
            where TTarget : class, IMvxBindingContextOwner
        {
            return new MvxFluentBindingDescriptionSet<TTarget, TSource>((TTarget)owner);
        }

        private static IMvxAndroidBindingContext AndroidContext(IMvxBindingContextOwner owner)
        {
            return owner.BindingContext as IMvxAndroidBindingContext
                ?? throw new System.InvalidOperationException(owner.GetType().Name + " has no Android binding context to inflate with");
        }
    }
}
