/*
 * Holds what a menu entry shows (title, icon, colour, selected and last-item flags) plus two ways
 * of describing its target: a ViewModelType with an untyped Parameters object, and a
 * NavigationAction delegate. Nothing here invokes, checks or links them, so the consumer decides
 * which applies.
 */
using Seldetro.Core.Enums;
using Seldetro.Core.ViewModels;
using MvvmCross.ViewModels;
using System;

namespace Seldetro.Core.Models.Infra
{
	/// <summary>
	/// Bindable base for menu entries. Every property except IsSuspend raises change notification
	/// when set.
	/// </summary>
	public class MenuItemModelBase : MvxNotifyPropertyChanged
	{
		#region Fields

		private string _title;
		private string _iconName;
		private bool _isSelected;
		private string _color;
		private ViewModelType _viewModelType;
		private object _parameters;
		private bool _isLastItem;
		private Action _navigationAction;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Plain auto-property, so changing it after binding does not update the view.
		/// </summary>
		public bool IsSuspend { get; set; }
		public string Title
		{
			get => _title;
			set => SetProperty(ref _title, value);
		}

		public string IconName
		{
			get => _iconName;
			set => SetProperty(ref _iconName, value);
		}

		public bool IsSelected
		{
			get => _isSelected;
			set => SetProperty(ref _isSelected, value);
		}

		public string Color
		{
			get => _color;
			set => SetProperty(ref _color, value);
		}

		public ViewModelType ViewModelType
		{
			get => _viewModelType;
			set => SetProperty(ref _viewModelType, value);
		}

		/// <summary>
		/// SetProperty compares with Equals, so changing fields inside the same Parameters object
		/// raises no notification. Only assigning a different object does.
		/// </summary>
		public object Parameters
		{
			get => _parameters;
			set => SetProperty(ref _parameters, value);
		}

		public bool IsLastItem
		{
			get => _isLastItem;
			set => SetProperty(ref _isLastItem, value);
		}

		/// <summary>
		/// Assigning a delegate equal to the current one raises no notification, because delegates
		/// with the same target and method compare equal.
		/// </summary>
		public Action NavigationAction
		{
			get => _navigationAction;
			set => SetProperty(ref _navigationAction, value);
		}

		#endregion Properties
	}
}
