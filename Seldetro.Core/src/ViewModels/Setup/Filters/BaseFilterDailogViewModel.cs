using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Reports.Enums;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Seldetro.Core.ViewModels.Setup.Filters
{
    /// <summary>
    /// Base for the per-type filter dialogs. A dialog only collects choices; the owner reads them
    /// back through SaveAction.
    /// </summary>
    [Versioning(ViewModelType.BaseFilterDailogViewModel, "1.0")]
    public abstract class BaseFilterDailogViewModel : BaseViewModel<InitParams>
    {
        public BaseFilterDailogViewModel()
        {
            // Starts empty, not null, so a dialog saved without a selection hands the owner an
            // empty list.
            SelectedKeys = new List<string>();
            FilterCondition = FilterCondition.Equal;
        }

        public FilterCondition FilterCondition { get; set; }

        public abstract FilterType PropertyType { get; }

        /// <summary>
        /// Set by the screen that builds the dialog. When unset, saving does nothing outside the
        /// dialog.
        /// </summary>
        public Action<BaseFilterDailogViewModel> SaveAction { get; set; }

        public List<string> SelectedKeys { get; set; }

        public string DisplayKey { get; set; }

        public string DisplayValue { get; set; }

        private bool _hasCondition;

        /// <summary>
        /// Gets or sets a value indicating whether this instance has condition.
        /// </summary>
        /// <value><c>true</c> if this instance has condition; otherwise, <c>false</c>.</value>
        /// <remarks>The condition selection should not visible when false.</remarks>
        public bool HasCondition
        {
            get { return _hasCondition; }
            set
            {
                _hasCondition = value;
                RaisePropertyChanged(() => HasCondition);
            }
        }

        private bool _hasTwoValues;

        /// <summary>
        /// Gets or sets a value indicating whether this instance has two values.
        /// </summary>
        /// <value><c>true</c> if this instance has two values; otherwise, <c>false</c>.</value>
        /// <remarks>The second value (To) should not visible when false.</remarks>
        public bool HasTwoValues
        {
            get
            {
                return _hasTwoValues;
            }
            set
            {
                _hasTwoValues = value;
                RaisePropertyChanged(() => HasTwoValues);
            }
        }

        private MvxCommand _saveCommand;

        public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new MvxCommand(OnSave));

        /// <summary>
        /// Derived dialogs fill SelectedKeys, DisplayKey and DisplayValue first and then call this,
        /// so the owner never reads stale values.
        /// </summary>
        public virtual void OnSave()
        {
            SaveAction?.Invoke(this);
        }

        private MvxCommand _cancelCommand;

        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new MvxCommand(OnCancel));

        /// <summary>
        /// Closing without saving leaves the filter model untouched, because SaveAction is never
        /// called.
        /// </summary>
        public virtual void OnCancel()
        {
            //Nothing to do.
        }
    }
}
