// Replacement of MvvmCross (observable collection with range operations), written from Seldetro's callers.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace MvvmCross.ViewModels
{
    /// <summary>
    /// Range operations change the list in one go and raise a single Reset.
    /// </summary>
    public class MvxObservableCollection<T> : ObservableCollection<T>
    {
        public MvxObservableCollection()
        {
        }

        public MvxObservableCollection(IEnumerable<T> items)
            : base(items)
        {
        }

        public void AddRange(IEnumerable<T> items)
        {
            CheckReentrancy();
            // Null items throw NullReferenceException from this loop in this stub, whereas
            // MvvmCross throws ArgumentNullException.
            foreach (var item in items)
                Items.Add(item);

            RaiseReset();
        }

        public void ReplaceWith(IEnumerable<T> items)
        {
            CheckReentrancy();
            var newItems = new List<T>(items);
            Items.Clear();
            foreach (var item in newItems)
                Items.Add(item);

            RaiseReset();
        }

        public void RemoveRange(int start, int count)
        {
            CheckReentrancy();
            for (var i = 0; i < count; i++)
                Items.RemoveAt(start);

            RaiseReset();
        }

        private void RaiseReset()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
