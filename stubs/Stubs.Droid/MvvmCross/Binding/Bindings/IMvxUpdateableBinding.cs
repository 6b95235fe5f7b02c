// Replacement of MvvmCross's Android platform (binding: a binding that follows its data context), written from Seldetro's callers.
using System;

namespace MvvmCross.Binding.Bindings
{
    public interface IMvxUpdateableBinding : IDisposable
    {
        void SetDataContext(object dataContext);
    }
}
