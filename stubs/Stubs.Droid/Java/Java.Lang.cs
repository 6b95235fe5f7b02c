// Plain stand-in of the Android host (Mono.Android / support libraries) for running Seldetro off the phone:
// java.lang as Mono.Android binds it. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IDisposable, IJavaObject
    {
        private static long _lastHandle;
        private IntPtr _handle;

        public Object()
        {
            _handle = new IntPtr(Interlocked.Increment(ref _lastHandle));
        }

        /// <summary>
        /// The handle is kept as given, or replaced by a counter value when it is zero, and the
        /// ownership argument is ignored: handles here are never JNI references.
        /// </summary>
        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            _handle = handle != IntPtr.Zero ? handle : new IntPtr(Interlocked.Increment(ref _lastHandle));
        }

        public IntPtr Handle => _handle;

        public void Dispose()
        {
            Dispose(true);
            _handle = IntPtr.Zero;
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public static implicit operator Object(int value) => new Integer(value);

        public static implicit operator Object(string value) => value == null ? null : new String(value);
    }

    public sealed class Integer : Object
    {
        private readonly int _value;

        public Integer(int value)
        {
            _value = value;
        }

        public override bool Equals(object obj) => obj is Integer other && other._value == _value || obj is int i && i == _value;

        public override int GetHashCode() => _value;

        public override string ToString() => _value.ToString();
    }

    public interface ICharSequence : IJavaObject, IEnumerable<char>
    {
        int Length();

        char CharAt(int index);
    }

    public sealed class String : Object, ICharSequence
    {
        private readonly string _value;

        public String(string value)
        {
            _value = value ?? string.Empty;
        }

        public int Length() => _value.Length;

        public char CharAt(int index) => _value[index];

        public IEnumerator<char> GetEnumerator() => _value.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override bool Equals(object obj) => obj is String other && other._value == _value || obj is string s && s == _value;

        public override int GetHashCode() => _value.GetHashCode();

        public override string ToString() => _value;
    }

    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    public class Runnable : Object, IRunnable
    {
        private readonly Action _handler;

        public Runnable(Action handler)
        {
            _handler = handler;
        }

        public virtual void Run() => _handler?.Invoke();
    }
}

namespace Java.Interop
{
    internal static class NamespaceAnchor
    {
    }
}
