/*
 * Wraps an image property whose payload sits in Data and whose path sits in ImagePath. Setting the
 * path re-runs the save check, and that check depends only on Data being non-null.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
namespace Seldetro.Core.ViewModels.Properties
{
    [Versioning(ViewModelType.PropertyImageWrapper, "1.0")]
    public class PropertyImageWrapper<T> : PropertyWrapperBase where T : class
    {
        private string _imagePath;

        public override PropertyWrapperType PropertyType => PropertyWrapperType.Image;

        protected override void ValidSaveButton()
        {
            IsSaveEnabled = Data != null;
        }
        public T Data { get; set; }
        public string ImagePath
        {
            get => _imagePath;
            set
            {
                SetProperty(ref _imagePath, value);
                ValidSaveButton();
            }
        }

        public PropertyImageWrapper() : base()
        {
            // The save button is hidden from construction, but IsSaveEnabled still follows Data.
            HideSaveButton = true;
        }
    }
}
