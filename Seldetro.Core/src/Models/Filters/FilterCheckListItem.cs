/*
 * A selectable entry in a filter check list that notifies bindings when its selection or title
 * changes and hands itself to a caller-supplied delegate when its select command runs.
 */
using System;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Filters
{
	public class FilterCheckListItem : MvxNotifyPropertyChanged
	{
		#region Fields

		private bool _isSelected;
		private string _title;
		private MvxCommand _selectCommand;

		#endregion Fields

		#region Properties

		public Action<FilterCheckListItem> OnSelectDelegate { get; set; }

		public bool IsDefualt { get; set; }

		public bool IsSelected
		{
			get => _isSelected;

			set => SetProperty(ref _isSelected, value);
		}

		public string Key { get; set; }

		public string Title
		{
			get => _title;

			set => SetProperty(ref _title, value);
		}

		#endregion

		#region Commands

		/// <summary>
		/// Created on first access and then reused; running it only invokes OnSelectDelegate and
		/// does not change IsSelected here.
		/// </summary>
		public global::System.Windows.Input.ICommand SelectCommand => _selectCommand ?? (_selectCommand = new MvxCommand(OnSelect));

		#endregion Commands

		#region Private Methods

		private void OnSelect() 
		{
			OnSelectDelegate?.Invoke(this);
		}

		#endregion Private Methods
	}
}
