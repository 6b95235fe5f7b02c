/*
 * Represents one selectable KPI tab with a fixed icon, title, value and tab type. SelectCommand
 * only forwards the tab type to a callback supplied by the owner, which decides the selection.
 * Setting IsSelected also switches ColorName between the selected and the plain background string.
 * IsPresented is a separate flag for the owner to set.
 */
using Seldetro.Core.Enums;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;

namespace Seldetro.Core.ViewModels.Terminal.MilkingEffectiveness.Wrappers
{
    public class MilkingKpiItemWrapper : MvxNotifyPropertyChanged
    {
        #region Public Properties

        public string Icon { get; }
        public string Title { get; }
        public int Value { get; }
        public bool HasSeparator { get; }
        public MilkingEffectivenessTabType Type { get; }

        /// <summary>
        /// Creates a new command on each read. It passes Type to the owner's callback, and a null
        /// callback would throw when the command runs.
        /// </summary>
        public IMvxCommand SelectCommand => new MvxCommand(() => TabSelectionAction.Invoke(Type));

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                SetProperty(ref _isSelected, value);
                // Recomputed on every assignment, even when the value is unchanged, so ColorName
                // always matches the current selection.
                ColorName = IsSelected ? "#e7f8f6" : "#FFFFFF";
            }
        }

        public bool IsPresented
        {
            get
            {
                return _isPresented;
            }
            set
            {
                SetProperty(ref _isPresented, value);
            }
        }

        public string ColorName
        {
            get
            {
                return _colorName;
            }
            set
            {
                SetProperty(ref _colorName, value);
            }
        }

        /// <summary>
        /// Supplied once through the constructor. The item never changes its own selection in
        /// response to this callback.
        /// </summary>
        private Action<MilkingEffectivenessTabType> TabSelectionAction { get; }
        #endregion

        #region fields
        private bool _isSelected;
        private bool _isPresented;
        private string _colorName;
        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="MilkingKpiItemWrapper"/> class.
        /// </summary>
        public MilkingKpiItemWrapper(string icon, string title, int value, Action<MilkingEffectivenessTabType> tabSelection, MilkingEffectivenessTabType type, bool hasSeparator = false, bool isSelected = false)
        {
            // IsSelected is set last through its property, so ColorName is initialized even when
            // it is false.
            Icon = icon;
            Title = title;
            Value = value;
            TabSelectionAction = tabSelection;
            Type = type;
            HasSeparator = hasSeparator;
            IsSelected = isSelected;
        }

        #endregion
    }
}
