/*
 * Builds the lists a developer resource screen binds to by reading the public fields of the
 * Colors, IconNames and IconVectors types through reflection, one row per field holding its name
 * and string value. Each time the view appears, the vector list, the combined image list and the
 * Color, PNG and Vector groups are rebuilt in that order. The Vector group holds the same list
 * object as VectorList, not a copy. Three commands call the notification provider to show an error
 * dialog, a done notice and the network-error banner.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using static Seldetro.Core.Infra.AppConsts;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Infra.Interface;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Seldetro.Core.ViewModels.Dev
{
    /// <summary>
    /// One row in the developer resource list: a colour value or icon file name with the constant
    /// that holds it.
    /// </summary>
    public class ResourcesItem
    {
        /// <summary>
        /// The resource type is fixed when the row is built: Color for colour rows and Image for
        /// both PNG and vector icon rows.
        /// </summary>
        public ResourcesItem(ResourceType resType)
        {
            this.ResType = resType;
        }

        /// <summary>
        /// For a colour row this holds the colour value, not a file name.
        /// </summary>
        public string IconFileName { get; set; }

        public string IconConstName { get; set; }

        public ResourceType ResType { get; }
    }

    /// <summary>
    /// Pairs a category label with its rows and exposes them through IGroupable so a grouped list
    /// can bind to them.
    /// </summary>
    public class ResourcesGroup : IGroupable<string, ResourcesItem>
    {
        public ResourcesGroup(string category, List<ResourcesItem> rows)
        {
            this.Category = category;
            // The list is kept by reference, so a caller that edits it afterwards also changes
            // this group.
            this.Rows = rows;
        }

        public string Category { get; set; }

        public List<ResourcesItem> Rows { get; set; }
    }

    /// <summary>
    /// Developer screen that lists the app's colours, PNG icons and vector icons by reading their
    /// constant fields through reflection.
    /// </summary>
    [Versioning(ViewModelType.ResourcesViewModel, "1.0")]
    public class ResourcesViewModel : BaseViewModel<InitParams>
    {
        private List<ResourcesItem> _vectorList;

        private List<ResourcesGroup> _resourcesGroup;

        private List<ResourcesItem> _imageList;

        public List<ResourcesItem> VectorList
        {
            get { return _vectorList; }
            set
            {
                _vectorList = value;
                // Each list setter raises change for every property, since the lists are replaced
                // as a whole rather than edited.
                RaiseAllPropertiesChanged();
            }
        }

        public List<ResourcesGroup> ResourcesGroup
        {
            get { return _resourcesGroup; }
            set
            {
                _resourcesGroup = value;
                RaiseAllPropertiesChanged();
            }
        }

        public List<ResourcesItem> ImageList
        {
            get { return _imageList; }
            set
            {
                _imageList = value;
                RaiseAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Runs every time the view appears, so each visit builds new lists and raises change
        /// notifications again.
        /// </summary>
        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // InitVectorList must run before InitResourceGroup, which reuses VectorList for its
            // "Vector" group.
            InitVectorList();
            InitImageList();
            InitResourceGroup();
        }

        private void InitResourceGroup()
        {
            this.ResourcesGroup = new List<ResourcesGroup>()
            {
                new ResourcesGroup("Color",InitColorsList()),
                new ResourcesGroup("PNG",InitPNGList()),
                new ResourcesGroup("Vector",VectorList),
                
            };
        }

        /// <summary>
        /// Returns the rows without storing them; only the ResourcesGroup property keeps them.
        /// </summary>
        private List<ResourcesItem> InitColorsList()
        {
            var list = new List<ResourcesItem>();

            // The instance is created only to get the type to reflect on.
            var colors = new Colors();
            // GetFields returns only public fields. Reading them with GetValue works for static
            // and const fields, where the object argument is ignored.
            var fieldInfo = colors.GetType().GetFields();

            foreach (var field in fieldInfo)
            {
                // Only string-valued fields are listed; fields of other types in Colors are
                // skipped.
                if (field.GetValue(field.Name) is string colorName)
                {
                    list.Add(new ResourcesItem(ResourceType.Color)
                    {
                        IconFileName = colorName,
                        IconConstName = field.Name
                    });
                }
            }

            // Colours are sorted by constant name; the icon lists keep reflection order.
            return list.OrderBy(c => c.IconConstName).ToList();
        }

        /// <summary>
        /// Unlike the colour list, each field here is cast straight to string. Any public field of
        /// IconVectors holding a non-string value throws and stops the rest of ViewAppearing.
        /// </summary>
        private void InitVectorList()
        {

            var ResListTemp = new List<ResourcesItem>();
            var iconVectors = new IconVectors();
            // .NET does not promise any particular field order, so the row order follows whatever
            // the runtime returns.
            var fieldInfo = iconVectors.GetType().GetFields();
            foreach (var field in fieldInfo)
            {
                ResListTemp.Add(new ResourcesItem(ResourceType.Image)
                {
                    IconFileName = (string)field.GetValue(field.Name),
                    IconConstName = field.Name
                });
            }
            VectorList = ResListTemp;
        }


        /// <summary>
        /// Reads the same IconNames fields that InitImageList reads, but returns them on their own
        /// for the PNG group instead of storing them.
        /// </summary>
        private List<ResourcesItem> InitPNGList()
        {
            var PNgList = new List<ResourcesItem>();
            var PNGs = typeof(IconNames).GetFields();
            var fieldInfo = PNGs;

            foreach (var field in fieldInfo)
            {
                PNgList.Add(new ResourcesItem(ResourceType.Image)
                {
                    IconFileName = (string)field.GetValue(field.Name),
                    IconConstName = field.Name
                });

            }

            return PNgList;
        }

        private void InitImageList()
        {
            var PNgList = new List<ResourcesItem>();
            var PNGs = typeof(IconNames).GetFields();
            var PNGVectors = typeof(IconVectors).GetFields();
            // Union drops duplicate FieldInfo objects, but the two types' fields are separate, so
            // same-named constants both appear.
            var fieldInfoUnion = PNGs.Union(PNGVectors);

            // Union yields the IconNames fields first and then the IconVectors fields. ImageList
            // therefore lists PNG icons before vector icons.
            foreach (var field in fieldInfoUnion)
            {
                PNgList.Add(new ResourcesItem(ResourceType.Image)
                {
                    IconFileName = (string)field.GetValue(field.Name),
                    IconConstName = field.Name
                });
            }

            ImageList = PNgList;
        }


        /// <summary>
        /// The command is created on the first get and the same instance is returned afterwards.
        /// </summary>
        public ICommand ShowErrorCommand
        {
            get
            {
                _showErrorCommand = _showErrorCommand ?? new MvxCommand(OnShowErrorCommand);
                return _showErrorCommand;
            }
        }

        private ICommand _showErrorCommand;

        private void OnShowErrorCommand()
        {
            // The title and message are fixed literals and are not looked up in translations.
            AppServices.NotifyUserProvider.ShowError("Invalid Event", "A Calving event cannot be added before or at the same time as the last calling event", null);
        }


        public ICommand ShowDoneCommand
        {
            get
            {
                _showDoneCommand = _showDoneCommand ?? new MvxCommand(OnShowDoneCommand);
                return _showDoneCommand;
            }
        }

        private ICommand _showDoneCommand;

        private void OnShowDoneCommand()
        {
            // No title or message is passed; what is shown is left to the provider.
            AppServices.NotifyUserProvider.ShowDone();
        }


        public ICommand ShowNetWorkErrorCommand
        {
            get
            {
                // An async command is used because the handler awaits a delay before its second
                // call to the provider.
                _showNetWorkErrorCommand = _showNetWorkErrorCommand ?? new MvxAsyncCommand(OnShowNetWorkErrorCommand);
                return _showNetWorkErrorCommand;
            }
        }

        private ICommand _showNetWorkErrorCommand;

        private async Task OnShowNetWorkErrorCommand()
        {
            AppServices.NotifyUserProvider.ShowHideNetWorkError(false);
            // The network-error banner is hidden for five seconds, then shown again.
            await Task.Delay(5000);
            AppServices.NotifyUserProvider.ShowHideNetWorkError(true);
        }
    }
}
