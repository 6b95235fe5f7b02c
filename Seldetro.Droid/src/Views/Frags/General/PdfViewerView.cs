/*
 * Shows the bundled ThirdPartyInfo.pdf asset in a Syncfusion SfPdfViewer inside the main view
 * model's middle side panel. OnCreateView inflates the layout, finds the viewer, binds the
 * fragment Title to the view model's Title and turns on the options menu. OnViewCreated loads the
 * document once the view exists. The options menu reuses the animal_contact_data menu with its
 * delete, edit and settings items hidden.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.General;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Syncfusion.SfPdfViewer.Android;

namespace Seldetro.Droid.Views.Frags.General
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.middleSidePanelContainer, true)]
    [Register("PdfViewerView")]
    public class PdfViewerView : BaseFragmentView<PdfViewerViewModel>
    {
        private SfPdfViewer _pdfViewer;

        public override View OnCreateView(LayoutInflater inflater,
            ViewGroup container,
            Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var rootView = this.BindingInflate(Resource.Layout.view_pdf_viewer, null);

            ParentActivity.HideActionBarWithoutLock(false);

            _pdfViewer = rootView.FindViewById<SfPdfViewer>(Resource.Id.pdfViewer);
            BindViewModel();
            // Without this flag the fragment's OnCreateOptionsMenu is not called, and the
            // inherited menu items would not be hidden.
            HasOptionsMenu = true;
            return rootView;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Returns without loading when the fragment has no activity or the activity has no
            // assets.
            if (Activity?.Assets == null)
                return;
            // The asset stream is disposed as soon as LoadDocument returns.
            using (var assetStream = Activity.Assets.Open("ThirdPartyInfo.pdf"))
            {
                _pdfViewer.LoadDocument(assetStream);
            }
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.animal_contact_data, menu);
            // The null-conditional calls skip any of these items that the inflated menu does not
            // contain.
            menu.FindItem(Resource.Id.rightmenu_delete)?.SetVisible(false);
            menu.FindItem(Resource.Id.rightmenu_edit)?.SetVisible(false);
            menu.FindItem(Resource.Id.settings)?.SetVisible(false);
            base.OnCreateOptionsMenu(menu, inflater);
        }

        private void BindViewModel()
        {
            // A one-way binding keeps the fragment's Title in step with PdfViewerViewModel.Title.
            var set = this.CreateBindingSet<PdfViewerView, PdfViewerViewModel>();
            set.Bind(this)
                .For(v => v.Title)
                .To(vm => vm.Title);
            set.Apply();
        }
    }
}
