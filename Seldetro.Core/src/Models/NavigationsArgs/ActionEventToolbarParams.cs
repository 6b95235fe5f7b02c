using System;
using System.Threading.Tasks;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.NavigationsArgs
{
    /// <summary>
    /// Toolbar options handed to the setup screens (chart setup, filters, sort). Key names the
    /// report's shared sort/filter entry.
    /// </summary>
    public class ActionEventToolbarParams
    {
        public bool HasMenu { get; set; }

        public bool HasSavePreferencesButton { get; set; }

        public bool EnforceSetupMustHaveAtLeastOneChoice { get; set; }

        public string Key { get; set; }

        public Func<Task<WebResult<ReportSortSavingModel>>> SavePreferences { get; set; }
    }
}
