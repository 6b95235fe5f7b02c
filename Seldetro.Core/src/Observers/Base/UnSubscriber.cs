/*
 * Returned by a subscribe call. Disposing it removes one observer from the shared observer list it
 * was given, and disposing twice or with a null observer does nothing.
 */
using System;
using System.Collections.Generic;

namespace Seldetro.Core.Observers.Base
{
	public class UnSubscriber : IDisposable
	{
        readonly List<IObserver<string>> _observers;
        readonly IObserver<string> _observer;

        public UnSubscriber(List<IObserver<string>> observers, IObserver<string> observer)
		{
			_observers = observers;
            _observer = observer;
		}

        public void Dispose()
        {
            if (_observer != null && _observers.Contains(_observer))
            {
                _observers.Remove(_observer);
            }
        }
    }
}
