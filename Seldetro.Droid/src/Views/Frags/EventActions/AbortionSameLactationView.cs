/*
 * Event screen for an abortion in the same lactation. The shared abortion base class does the
 * inflation, finds the date picker and wires the errors, and this subclass only names the layout
 * to use.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels.EventActions;
using Seldetro.Core.ViewModels;
using System;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Seldetro.Droid.CustomControls;
using Seldetro.Core.Models.Enums.Error;
using Android.App;
using Android.Widget;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.ViewModels.EventActions.Tags;
using Seldetro.Droid.CustomControls.DateTime;
namespace Seldetro.Droid.Views.Frags.EventActions
{
    /// <summary>
    /// Shown inside the MainViewModel host at content_frame and added to the back stack. The
    /// Register attribute gives the class its Java-visible name.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("AbortionSameLactationView")]
    public class AbortionSameLactationView : BaseAbortionActionView<AbortionSameLactationActionViewModel>
    {
        /// <summary>
        /// The base class reads this in OnCreateView. The layout needs the abortion_date_picker and
        /// abortionComboBox ids, or those lookups return null.
        /// </summary>
        protected override int ResId => Resource.Layout.fragment_abortion_same_lactation_action;
    }
}
