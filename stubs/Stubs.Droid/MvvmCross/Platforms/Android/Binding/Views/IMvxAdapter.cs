// Replacement of MvvmCross's Android platform (list adapter contracts), written from Seldetro's callers.
using System;
using System.Collections;
using System.Collections.Specialized;
using Android.Views;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public interface IMvxAdapter
    {
        IEnumerable ItemsSource { get; set; }

        int ItemTemplateId { get; set; }

        int Count { get; }

        object GetRawItem(int position);

        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IMvxAdapterWithChangedEvent : IMvxAdapter
    {
        event EventHandler<NotifyCollectionChangedEventArgs> DataSetChanged;
    }
}
