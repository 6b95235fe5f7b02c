// Replacement of MvvmCross (view model requests handed to the presenter), written from Seldetro's callers.
using System;
using System.Collections.Generic;

namespace MvvmCross.ViewModels
{
    public class MvxViewModelRequest
    {
        public MvxViewModelRequest(Type viewModelType, IDictionary<string, string> presentationValues = null)
        {
            ViewModelType = viewModelType;
            PresentationValues = presentationValues ?? new Dictionary<string, string>();
        }

        public Type ViewModelType { get; set; }

        /// <summary>
        /// The data of the presentation bundle passed to Navigate (e.g. the "ClearBackStack" key).
        /// </summary>
        public IDictionary<string, string> PresentationValues { get; set; }
    }

    /// <summary>
    /// The request navigation sends: it carries the view model already constructed, prepared and initialized.
    /// </summary>
    public class MvxViewModelInstanceRequest : MvxViewModelRequest
    {
        public MvxViewModelInstanceRequest(IMvxViewModel viewModelInstance, IDictionary<string, string> presentationValues = null)
            : base(viewModelInstance.GetType(), presentationValues)
        {
            ViewModelInstance = viewModelInstance;
        }

        public IMvxViewModel ViewModelInstance { get; set; }
    }
}
