/*
 * Describes a list item that can expand between short and long text, with icons, titles, a click
 * command and an expand command.
 */
using System.Windows.Input;

namespace Seldetro.Core.Interfaces
{
	public interface IExpandableItem
	{
		bool IsExpended { get; set; }

		bool CanExpand { get; set; }

		string Name { get; set; }

		string ShortText { get; set; }

		string LongText { get; set; }

		string ButtonIcon { get; set; }

		string ExternalTitle { get; set; }

		string LeftIcon { get; set; }

		ICommand ItemClick { get; }

		ICommand ExpandCommand { get; }
	}
}
