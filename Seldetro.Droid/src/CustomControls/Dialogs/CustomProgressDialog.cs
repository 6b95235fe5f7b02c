/*
 * Keeps one non-cancelable progress Dialog for the whole app and shows or hides it as view model
 * types ask. CreateDialog builds the dialog for an activity, and Start and Stop then key show and
 * hide requests by view model type in a locked dictionary. The dialog is dismissed only once no
 * type is left in the Show state. A Stop that arrives before its Start is stored as HideRequested,
 * so the later Start is cancelled instead of leaving the dialog on screen. Start only works after
 * CreateDialog has set _loadDialog.
 */
using Android.App;
using Seldetro.Core.Infra;
using System;
using System.Collections.Generic;
using MvvmCross;
using MvvmCross.Platforms.Android;
using System.Linq;
using Seldetro.Core.Interfaces;

namespace Seldetro.Droid.CustomControls.Dialogs
{
    public class CustomProgressDialog
    {
        /// <summary>
        /// Lazy&lt;T&gt; with its default mode builds the single instance once, even when first
        /// touched from several threads.
        /// </summary>
        public static CustomProgressDialog Instance => Lazy.Value;

        private readonly ProgressDialogQueue _progressDialogQueue = new ProgressDialogQueue();
        /// <summary>
        /// This field holds the one shared dialog, which belongs to the activity that was passed to
        /// CreateDialog.
        /// </summary>
        private Dialog _loadDialog;

        private static readonly Lazy<CustomProgressDialog> Lazy =
            new Lazy<CustomProgressDialog>(() => new CustomProgressDialog());

        /// <summary>
        /// Start does nothing while no dialog exists. If the dialog is already showing and this
        /// type is new, the type is only recorded as Show. Otherwise showing is posted to the UI
        /// thread of the current top activity, unless that activity is gone or finishing.
        /// Exceptions are logged, not thrown.
        /// </summary>
        public void Start(Type vmType)
        {
            try
            {
                AppServices.GetIocDependcy<ILogService>().Info("DEBUG", $"Start CustomProgressDialog, Dialog: {_loadDialog} ");

                if (_loadDialog == null)
                    return;

                if (_loadDialog.IsShowing && !_progressDialogQueue.ContainsType(vmType))
                {
                    _progressDialogQueue.AddToProgressQueue(vmType);
                    return;
                }

                var parentActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
                if (parentActivity == null || parentActivity.IsDestroyed || parentActivity.IsFinishing)
                    return;

                parentActivity.RunOnUiThread(() =>
                    StartProgressDialogOnUiThread(parentActivity, vmType));
            }
            catch (Exception e)
            {
                AppServices.GetIocDependcy<ILogService>().HandleException(e);
            }
        }

        /// <summary>
        /// The dialog is built on the activity's UI thread. Calls from another thread therefore
        /// return before _loadDialog is set, and a null activity does nothing.
        /// </summary>
        public void CreateDialog(Activity parentActivity)
        {
            AppServices.GetIocDependcy<ILogService>().Info("DEBUG", $"IniDialog CustomProgressDialog, Dialog: {_loadDialog}, OwnerActivity: {_loadDialog?.OwnerActivity}, , IsDestroyed: {_loadDialog?.OwnerActivity?.IsDestroyed}");


            parentActivity?.RunOnUiThread(() =>
            {
                // If the dialog already belongs to this activity it is reused. Otherwise the old
                // dialog is dismissed first through DestroyView.
                if (_loadDialog?.OwnerActivity == parentActivity)
                {
                    return;
                }

                DestroyView();

                _loadDialog = new Dialog(parentActivity, Resource.Style.CustomProgressBarDailogFragment);
                _loadDialog.OwnerActivity = parentActivity;
                var dialogView = parentActivity.LayoutInflater.Inflate(Resource.Layout.custom_progress_dialog_progress, null);
                _loadDialog.SetContentView(dialogView);
                _loadDialog.SetCanceledOnTouchOutside(false);
                _loadDialog.SetCancelable(false);
            });
        }

        /// <summary>
        /// DestroyView does nothing when there is no dialog, when its owner is missing or
        /// destroyed, or when a type is given that differs from the owner's type. In those cases
        /// _loadDialog keeps its value.
        /// </summary>
        public void DestroyView(Type parentActivityType = null)
        {
            if (_loadDialog == null
                || (_loadDialog.OwnerActivity?.IsDestroyed ?? true)
                || (parentActivityType != null && parentActivityType != _loadDialog.OwnerActivity.GetType()))
                return;

            _loadDialog.Dismiss();
            _loadDialog = null;
        }

        /// <summary>
        /// Stop removes the type and dismisses only when no Show entry is left. Example: Start(A)
        /// and Start(B) store A:Show and B:Show. Stop(A) leaves a count of 1, so the dialog stays.
        /// Stop(B) brings the count to 0 and dismisses it.
        /// </summary>
        public void Stop(Type vmType)
        {
            try
            {
                AppServices.GetIocDependcy<ILogService>().Info("DEBUG", $"Stop CustomProgressDialog, Dialog: {_loadDialog}, OwnerActivity: {_loadDialog?.OwnerActivity}");

                if (_loadDialog == null)
                    return;

                _progressDialogQueue.RemoveFromProgressQueue(vmType);

                if (_progressDialogQueue.QueueVisibleItemsCount > 0)
                    return;

                if (_loadDialog.IsShowing)
                    _loadDialog.Dismiss();
            }
            catch (Exception e)
            {
                AppServices.GetIocDependcy<ILogService>().HandleException(e);
            }
        }

        /// <summary>
        /// HideRequested here means Stop(vmType) ran before this posted call. The entry is cleared
        /// and the dialog is not shown.
        /// </summary>
        private void StartProgressDialogOnUiThread(Activity parentActivity, Type vmType)
        {
            if (_progressDialogQueue.HideRequestedForType(vmType))
            {
                _progressDialogQueue.RemoveFromProgressQueue(vmType);
                return;
            }

            if (parentActivity.IsFinishing)
                return;
            // This method runs on the UI thread, where RunOnUiThread runs its action immediately,
            // so _loadDialog is set before Show.
            CreateDialog(parentActivity);
            _loadDialog.Show();
            _progressDialogQueue.AddToProgressQueue(vmType);
        }

        /// <summary>
        /// ProgressDialogQueue maps each view model type to a RequestState. Every access locks the
        /// dictionary, and Monitor locks are reentrant, so the nested calls made while a lock is
        /// held are allowed.
        /// </summary>
        private class ProgressDialogQueue
        {
            /// <summary>
            /// This property counts only types still waiting in the Show state, and Stop checks it
            /// before dismissing.
            /// </summary>
            public int QueueVisibleItemsCount
            {
                get
                {
                    lock (_progressDialogDictionary)
                        return _progressDialogDictionary.Count(x => x.Value == RequestState.Show);
                }
            }

            private readonly Dictionary<Type, RequestState> _progressDialogDictionary =
                new Dictionary<Type, RequestState>();

            /// <summary>
            /// A type that is new is stored as Show. A type already marked HideRequested is
            /// removed, so the early hide cancels this show. A type already in the Show state is
            /// left as it is, so duplicates are not counted twice.
            /// </summary>
            public void AddToProgressQueue(Type viewModelType)
            {
                lock (_progressDialogDictionary)
                {
                    if (ContainsType(viewModelType))
                    {
                        switch (GetStateForViewModelType(viewModelType))
                        {
                            case RequestState.HideRequested:
                                RemoveFromProgressQueue(viewModelType);
                                break;
                        }
                    }
                    else
                    {
                        _progressDialogDictionary.Add(viewModelType, RequestState.Show);
                    }
                }
            }

            /// <summary>
            /// Removes the type whatever its state. An unknown type is stored as HideRequested so
            /// that a later show is cancelled.
            /// </summary>
            public void RemoveFromProgressQueue(Type viewModelType)
            {
                lock (_progressDialogDictionary)
                {
                    if (ContainsType(viewModelType))
                    {
                        _progressDialogDictionary.Remove(viewModelType);
                    }
                    else
                    {
                        _progressDialogDictionary.Add(viewModelType, RequestState.HideRequested);
                    }
                }
            }

            public bool ContainsType(Type viewModelType)
            {
                lock (_progressDialogDictionary)
                    return _progressDialogDictionary.ContainsKey(viewModelType);
            }

            public bool HideRequestedForType(Type vmType)=>
                GetStateForViewModelType(vmType) == RequestState.HideRequested;

            /// <summary>
            /// Returns None for a null or unknown type, because TryGetValue leaves the enum at its
            /// default of 0.
            /// </summary>
            private RequestState GetStateForViewModelType(Type viewModelType)
            {
                if (viewModelType == null)
                    return RequestState.None;

                lock (_progressDialogDictionary)
                {
                    _progressDialogDictionary.TryGetValue(viewModelType, out var result);
                    return result;
                }
            }

            private enum RequestState
            {
                None = 0,
                Show = 1,
                HideRequested = 2
            };
        }
    }
}
