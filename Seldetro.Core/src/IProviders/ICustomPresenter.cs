using System;

namespace Seldetro.Core.IProviders
{
    /// <summary>
    /// Maps view model types to platform view types so the presenter can show the right view.
    /// </summary>
    public interface ICustomPresenter
    {
        /// <summary>
        /// This register the viewModel that contains the view type, look on the split code files for an example
        /// </summary>
        /// <param name="viewModelType">Example: typeof(MyViewModel)</param>
        /// <param name="viewType">Example: typeof(MyView)</param>
        void Register(Type viewModelType, Type viewType);
    }
}
