using System;
using Android.Content.Res;

namespace Seldetro.Droid.CustomControls.ListViewCustom
{
    /// <summary>
    /// Holds a TypedArray for a using block and recycles it when disposed.
    /// </summary>
    public class DisposableTypedArray : IDisposable
    {
        public DisposableTypedArray(TypedArray typedArray)
        {
            TypedArray = typedArray;
        }

        public TypedArray TypedArray { get; }

        public void Dispose()
        {
            TypedArray.Recycle();
        }
    }
}
