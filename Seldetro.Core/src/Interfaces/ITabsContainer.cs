/*
 * Holds tabs keyed by T along with a selected tab. SelectedTabCommand takes an int, while
 * OnSelectedTabCommand takes a T.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Interfaces
{
	public interface ITabsContainer<T>
	{
		T SelectedTab { get; set; }

		Dictionary<T, IMvxViewModel> Tabs { get; }

		Task InitTabs();

		MvxAsyncCommand<int> SelectedTabCommand { get; }

		Task OnSelectedTabCommand(T tabId);
	}
}
