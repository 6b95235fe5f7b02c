// Replacement of MvvmCross's Android platform (target binding bases for Android views), written from Seldetro's callers.
using System.Reflection;
using MvvmCross.Binding.Bindings.Target;

namespace MvvmCross.Platforms.Android.Binding.Target
{
    public abstract class MvxAndroidTargetBinding : MvxConvertingTargetBinding
    {
        protected MvxAndroidTargetBinding(object target)
            : base(target)
        {
        }
    }

    public abstract class MvxAndroidTargetBinding<TTarget, TValue> : MvxConvertingTargetBinding<TTarget, TValue>
        where TTarget : class
    {
        protected MvxAndroidTargetBinding(TTarget target)
            : base(target)
        {
        }
    }

    public class MvxAndroidPropertyInfoTargetBinding<TView> : MvxPropertyInfoTargetBinding<TView>
        where TView : class
    {
        public MvxAndroidPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target, targetPropertyInfo)
        {
        }
    }
}
