// Plain stand-in of Syncfusion Xamarin.Android SfPdfViewer (Syncfusion.SfPdfViewer.Android) for running Seldetro off
// the phone: the viewer keeps the bytes of the document loaded into it. Nothing is drawn.
using System.IO;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Syncfusion.SfPdfViewer.Android
{
    public class SfPdfViewer : FrameLayout
    {
        public SfPdfViewer(Context context) : base(context)
        {
        }

        public SfPdfViewer(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>The bytes of the last loaded document, copied because callers dispose the stream right after loading.</summary>
        public byte[] Document { get; private set; }

        public void LoadDocument(Stream stream)
        {
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                Document = copy.ToArray();
            }
        }
    }
}
