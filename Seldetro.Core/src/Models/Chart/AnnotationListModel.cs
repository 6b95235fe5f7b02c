/*
 * Holds the observable list of chart annotations and exposes its first entry as the main
 * annotation. Replacing the whole list raises change notification; adding to the existing list
 * raises none.
 */
using System.Collections.Generic;
using Seldetro.Core.Enums;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Chart
{
    public class AnnotationListModel : MvxNotifyPropertyChanged
    {
        #region Properties

        private List<AnnotationModel> _annotationList;
        #endregion

        public AnnotationListModel()
        {
            _annotationList = new List<AnnotationModel>();
        }

        public List<AnnotationModel> AnnotationList
        {
            get => _annotationList;
            set => SetProperty(ref _annotationList, value);
        }

        /// <summary>
        /// Null when AnnotationList is null; otherwise callers need at least one entry, because
        /// index 0 is read directly.
        /// </summary>
        public AnnotationModel MainAnnotation => AnnotationList?[0];
    }
}
