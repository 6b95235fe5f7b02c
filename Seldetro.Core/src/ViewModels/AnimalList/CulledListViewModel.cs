/*
 * Culled-animal report list: it identifies itself to the shared report list base by its list type
 * and switches off adding entities.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;

namespace Seldetro.Core.ViewModels.AnimalList {
    [Versioning(ViewModelType.CulledListViewModel)]
    public class CulledListViewModel : BaseReportListViewModel {

        public override ReportListType ReportListType => ReportListType.CulledList;

        public override void SetIfCanAddEntity() {
            CanAddEntity = false;
        }
    }
}
