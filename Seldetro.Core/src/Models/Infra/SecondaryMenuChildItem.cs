/*
 * Secondary menu child entry that holds a navigation action, stored through the base class's
 * SetProperty.
 */
using Seldetro.Core.Enums;
using Seldetro.Core.ViewModels;
using System;

namespace Seldetro.Core.Models.Infra
{
	public class SecondaryMenuChildItem : MenuItemModelBase
	{
		#region Fields

		private Action _navigationAction;

		#endregion Fields

		#region Properties

		public Action NavigationAction
		{
			get => _navigationAction;
			set => SetProperty(ref _navigationAction, value);
		}

		#endregion Properties
	}
}
