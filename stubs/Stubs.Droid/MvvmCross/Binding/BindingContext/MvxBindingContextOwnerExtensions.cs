// Replacement of MvvmCross's Android platform (binding: binding helpers on views that own a binding context), written from Seldetro's callers.
using System;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MvvmCross.Binding.BindingContext
{
    /// <summary>
    /// BindingInflate is here too (generic receiver, so it wins over the Android namespace's one when both are imported).
    /// </summary>
    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TTarget, TSource> CreateBindingSet<TTarget, TSource>(this TTarget target)
            where TTarget : class, IMvxBindingContextOwner
        {
            return new MvxFluentBindingDescriptionSet<TTarget, TSource>(target);
        }

        public static void DelayBind(this IMvxBindingContextOwner owner, Action action)
        {
            owner.BindingContext.DelayBind(action);
        }

        public static void ClearAllBindings(this IMvxBindingContextOwner owner)
        {
            owner.BindingContext?.ClearAllBindings();
        }

        public static View BindingInflate<TOwner>(this TOwner owner, int resourceId, ViewGroup viewGroup = null)
            where TOwner : IMvxBindingContextOwner
        {
            return MvvmCross.Platforms.Android.Binding.BindingContext.MvxBindingContextOwnerExtensions.BindingInflate(owner, resourceId, viewGroup);
        }
    }
}
