// Replacement of MvvmCross's Android platform (binding: fluent binding sets written in code), written from Seldetro's callers.
using System.Collections.Generic;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxFluentBindingDescriptionSet<TOwningTarget, TSource>
        where TOwningTarget : class, IMvxBindingContextOwner
    {
        MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget)
            where TChildTarget : class;

        void Apply();
    }

    /// <summary>
    /// Collects Bind(...).For(...).To(...) descriptions; Apply puts them in the owner's binding context, bound
    /// to its current data context (a TSource).
    /// </summary>
    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource> : IMvxFluentBindingDescriptionSet<TOwningTarget, TSource>
        where TOwningTarget : class, IMvxBindingContextOwner
    {
        private readonly TOwningTarget _bindingContextOwner;
        private readonly List<IMvxFluentApplicable> _descriptions = new List<IMvxFluentApplicable>();

        public MvxFluentBindingDescriptionSet(TOwningTarget bindingContextOwner)
        {
            _bindingContextOwner = bindingContextOwner;
        }

        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget)
            where TChildTarget : class
        {
            var description = new MvxFluentBindingDescription<TChildTarget, TSource>(_bindingContextOwner, childTarget);
            _descriptions.Add(description);
            return description;
        }

        public void Apply()
        {
            var descriptions = _descriptions.ToArray();
            _descriptions.Clear();
            foreach (var description in descriptions)
                description.Apply();
        }
    }

    internal interface IMvxFluentApplicable
    {
        void Apply();
    }
}
