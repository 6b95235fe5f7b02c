/*
 * Menu item that adds a secondary title, stored through the base class's SetProperty.
 */
namespace Seldetro.Core.Models.Infra
{
	public class MenuItemModel : MenuItemModelBase
	{
		#region Fields

		private string _secondaryInfoTitle;

		#endregion Fields

		#region Properties

		public string SecondaryInfoTitle
		{
			get => _secondaryInfoTitle;
			set => SetProperty(ref _secondaryInfoTitle, value);
		}

		#endregion Properties
	}
}
