// Replacement of MvvmCross (presentation attribute base), written from Seldetro's callers.
using System;

namespace MvvmCross.Presenters.Attributes
{
    public interface IMvxPresentationAttribute
    {
        Type ViewModelType { get; set; }
    }

    /// <summary>
    /// Says how the presenter shows the view it marks; <see cref="ViewModelType"/> names the view model when it
    /// cannot be read off the view class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public abstract class MvxBasePresentationAttribute : Attribute, IMvxPresentationAttribute
    {
        public Type ViewModelType { get; set; }
    }
}
