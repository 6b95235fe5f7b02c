/*
 * Selectable item pairing a model with its caption, with equality and hashing built from them.
 */
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Infra
{
	public class SelectItemModel<T> : MvxNotifyPropertyChanged
	{
		private string _caption;
		private T _model;

		public T Model
		{
			get => _model;

			set => SetProperty(ref _model, value);
		}

		public string Caption
		{
			get => _caption;

			set => SetProperty(ref _caption, value);
		}

		public int Index { get; set; }

		public override string ToString()
		{
			return Caption;
		}

		/// <summary>
		/// With a model, caption and model must both match; without one, captions alone decide.
		/// </summary>
		public override bool Equals(object obj)
		{
			var itemToCompar = obj as SelectItemModel<T>;
			if (itemToCompar == null)
				return false;

			if(Model != null)
			{
				if (itemToCompar.Caption == Caption)
				{
					return Model.Equals(itemToCompar.Model);
				}
				return false;
			}
			return itemToCompar.Caption == Caption;
		}

		/// <summary>
		/// Hashes the model when present, otherwise the caption, with 0 for a null caption.
		/// </summary>
		public override int GetHashCode()
		{
			if(Model != null)
			{
				return Model.GetHashCode();
			}
			return Caption == null ? 0 : Caption.GetHashCode();
			
		}
	}
}
