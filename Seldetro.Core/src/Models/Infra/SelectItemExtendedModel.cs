/*
 * Select item that adds a text color, set through SetProperty like the other item properties.
 */
namespace Seldetro.Core.Models.Infra
{
	public class SelectItemExtendedModel<T> : SelectItemModel<T>
	{
		#region Private Feilds

		private string _textColor;

		#endregion Private Feilds

		#region Public Properties

		public string TextColor
		{
			get => _textColor;
			set => SetProperty(ref _textColor, value);
		}

		#endregion Public Properties
	}
}
