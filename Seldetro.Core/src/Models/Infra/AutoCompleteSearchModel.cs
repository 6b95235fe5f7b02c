/*
 * Drives an autocomplete box: SuggestionsList holds every candidate, and each change to
 * SuggestionsList, SearchTerm or a true ReloadItemsAgain reruns UpdateSuggestionsList, which
 * filters, sorts and publishes the result into Suggestions. Items are matched with
 * ContainsSearchTerm when the model was built for animals and the repository supports third-party
 * search, and with SearchHelper otherwise. Text and SearchTerm are separate: Text is gated by
 * ValidateText and announced through TextChanged, while SearchTerm drives filtering; Text only
 * decides whether a refresh clears the selection. SelectedItem changes are announced through
 * SelectedItemChanged.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MvvmCross.ViewModels;
using MvvmCross;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Search;
using Seldetro.Core.Infra.ExtensionMethods;

using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;

namespace Seldetro.Core.Models.Infra
{
	public class AutoCompleteSearchModel<T> : MvxNotifyPropertyChanged
    {
		private readonly bool _isAnimals;
		private readonly bool _ignoreCase;
		/// <summary>
		/// Resolved from the IoC container when the instance is constructed, so an
		/// IBizModelRepository must already be registered.
		/// </summary>
		private readonly IBizModelRepository _bizModelRepo = Mvx.IoCProvider.Resolve<IBizModelRepository>();

		public AutoCompleteSearchModel(bool isAnimals = false, bool ignoreCase = false)
        {
            Suggestions = new ObservableCollection<SelectItemModel<T>>();
            // Assigning through the property already runs one UpdateSuggestionsList on the empty
            // list, before the two flags below are stored.
            SuggestionsList = new List<SelectItemModel<T>>();
			_isAnimals = isAnimals;
			_ignoreCase = ignoreCase;
		}


		/// <summary>
		/// Receives the filtered and sorted list just before Suggestions is replaced.
		/// </summary>
		public Action<List<SelectItemModel<T>>> OnChangeSuggestionsList { get; set; }
		/// <summary>
		/// When set, replaces the default ordering by Caption.
		/// </summary>
		public Func<List<SelectItemModel<T>>, List<SelectItemModel<T>>> SortFunc { get; set; }
		/// <summary>
		/// Checked before Text accepts a value; when null, every value is accepted.
		/// </summary>
		public Func<string, bool> ValidateText { get; set; }
		public SearchMode Mode { get; set; }
		public bool ShowAllOnEmptyText { get; set; }


		private List<SelectItemModel<T>> _suggestionsList;
        public List<SelectItemModel<T>> SuggestionsList
        {
            get
            {
                return _suggestionsList;
            }
            set
            {
                _suggestionsList = value;
                UpdateSuggestionsList();
            }

        }

        private bool _reloadItemsAgain = false;
        public bool ReloadItemsAgain
        {
            get
            {
                return _reloadItemsAgain;
            }
            set
            {
                _reloadItemsAgain = value;
                // Acts as a trigger: setting true refreshes once and then flips the flag back, so
                // reading it afterwards gives false; setting false does nothing more and no
                // notification is raised.
                if (_reloadItemsAgain == false) { return; }
                UpdateSuggestionsList();
                _reloadItemsAgain = !_reloadItemsAgain;
            }
        }

        private string _searchTerm;
        public string SearchTerm
        {
            get
            {
                return _searchTerm;
            }
            set
            {

                _searchTerm = value;
                // An empty term is stored as null, but UpdateSuggestionsList turns null back into
                // an empty string, so with a non-null list the field ends up holding an empty
                // string.
                if (_searchTerm == "")
                {
                    _searchTerm = null;
                }
                RaisePropertyChanged("SearchTerm");
                UpdateSuggestionsList();
            }
        }

        private SelectItemModel<T> _selectedItem;

        public SelectItemModel<T> SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                _selectedItem = value;
                RaisePropertyChanged("SelectedItem");
                // The event fires after the notification on every set, even when the same item is
                // assigned again.
                _selectedItemChanged?.Invoke(SelectedItem);
            }

        }

        private event Action<SelectItemModel<T>> _selectedItemChanged;
        public event Action<SelectItemModel<T>> SelectedItemChanged
        {
            add { _selectedItemChanged += value; }
            remove { _selectedItemChanged -= value; }
        }


        private ObservableCollection<SelectItemModel<T>> _suggestions;
        public ObservableCollection<SelectItemModel<T>> Suggestions
        {
            get
            {
                return _suggestions;
            }
            set
            {
                _suggestions = value;

                RaisePropertyChanged("Suggestions");
            }
        }


        private string _text;
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                // A rejected value leaves Text unchanged but still raises the notification,
                // letting a bound view read back the previous value.
                if (ValidateText == null || ValidateText.Invoke(value))
                {
                    _text = value;
                    RaisePropertyChanged("Text");
                    _textChanged?.Invoke(_text);
                }
                else
                {
                    RaisePropertyChanged("Text");
                }
            }
        }

        private event Action<string> _textChanged;
        public event Action<string> TextChanged
        {
            add { _textChanged += value; }
            remove { _textChanged -= value; }
        }

        private void UpdateSuggestionsList()
        {
			// With a null list, for example after Dispose, nothing is reset and Suggestions keeps
			// its last content.
			if (SuggestionsList == null)
			{
				return;
			}
			// Runs before filtering, so a selection whose caption no longer matches Text is
			// cleared first.
			ResetSelectedItem();

			if (_searchTerm == null)
			{
				_searchTerm = "";
			}

			List<SelectItemModel<T>> locatedSuggestions;

			if (_isAnimals && _bizModelRepo.IsThirdPartySearchSupported && SuggestionsList != null)
			{
				locatedSuggestions = SuggestionsList.Where(i => ContainsSearchTerm(i)).ToList();
			}
			else
			{
				locatedSuggestions = SearchHelper.SearchSuggestions(_searchTerm, SuggestionsList, Mode, ShowAllOnEmptyText);
			}
			if (SortFunc != null)
			{
				locatedSuggestions = SortFunc.Invoke(locatedSuggestions);
			}
			else
			{
				// Default ordering is by Caption using the default string comparer.
				locatedSuggestions = locatedSuggestions.OrderBy(i => i.Caption).ToList();
			}

			OnChangeSuggestionsList?.Invoke(locatedSuggestions);
			// A new collection is assigned instead of editing the old one, so bindings see one
			// Suggestions change per refresh.
			Suggestions = new ObservableCollection<SelectItemModel<T>>(locatedSuggestions);
		}

		/// <summary>
		/// Matches on GetEnding(5) of the entity name, or else of a non-empty alias. Models that
		/// are not a SearchEntity use the caption. Contains is case-sensitive unless ignoreCase was
		/// given, and an empty term matches every item.
		/// </summary>
		private bool ContainsSearchTerm(SelectItemModel<T> item)
		{
			if (item.Model is SearchEntity searchEntity)
			{
				bool result = ContainsText(searchEntity.EntityName.DisplayValue.GetEnding(5));
				if (!result && !string.IsNullOrEmpty(searchEntity.EntityAlias))
				{
					result = ContainsText(searchEntity.EntityAlias.GetEnding(5));
				}
				return result;
			}
			return ContainsText(item.Caption.GetEnding(5));
		}

		private bool ContainsText(string value)
		{
			// Ordinal ignore-case search when requested; otherwise string.Contains, which is
			// ordinal and case-sensitive.
			return _ignoreCase ? value.IndexOf(_searchTerm, StringComparison.OrdinalIgnoreCase) >= 0 : value.Contains(_searchTerm);
		}

		/// <summary>
		/// Empty Text always clears the selection; otherwise it is cleared only when its caption
		/// differs from Text, so an item chosen through SelectModel survives later refreshes.
		/// </summary>
		private void ResetSelectedItem()
		{
			if (string.IsNullOrEmpty(_text))
			{
				SelectedItem = null;
				return;
			}
			if (!string.IsNullOrEmpty(_text) && SelectedItem != null && SelectedItem.Caption != _text)
			{
				SelectedItem = null;
			}
		}

		/// <summary>
		/// The first item whose Model equals the argument wins; with no match both SelectedItem and
		/// Text become null. Text still passes through ValidateText, so a rejecting validator can
		/// keep the old Text beside the new selection.
		/// </summary>
		public void SelectModel(T model)
        {
            SelectedItem = SuggestionsList.FirstOrDefault(m => m.Model.Equals(model));
            Text = SelectedItem?.Caption;
        }

        public void SelectModel(Func<T, bool> selector)
        {
            SelectedItem = SuggestionsList.FirstOrDefault(m => selector(m.Model));
            Text = SelectedItem?.Caption;
        }

        /// <summary>
        /// Handlers are cleared first, so the closing SelectedItem = null fires no
        /// SelectedItemChanged; assigning null to SuggestionsList runs UpdateSuggestionsList, which
        /// returns at once on null.
        /// </summary>
        public void Dispose()
        {
            _selectedItemChanged = null;
            _textChanged = null;
            SuggestionsList.Clear();
            SuggestionsList = null;
            Suggestions.Clear();
            Suggestions = null;
            SelectedItem = null;
            ValidateText = null;
        }

        /// <summary>
        /// SelectedItem and Text are cleared before SearchTerm, so the refresh triggered by
        /// SearchTerm sees empty Text; Text = "" still goes through ValidateText and may be
        /// refused.
        /// </summary>
        public void Reset()
        {
            SelectedItem = null;
            Text = "";
            SearchTerm = "";
        }
    }
}
