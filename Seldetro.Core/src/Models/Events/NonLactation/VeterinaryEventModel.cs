/*
 * Veterinary event made of medical procedures, each procedure holding its own list of changed
 * properties as localized pairs.
 */
using System.Collections.Generic;
using System.Linq;
using Seldetro.Core.Infra.Attributes;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Reports;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Events.NonLactation
{
    public class VeterinaryEventMedicalProcedureModel
    {
        public List<DynamicLocalizationPairModel> EventModifiedProperties { get; set; }
    }
    public class VeterinaryEventModel : NonLactationEventModel
    {
        #region Constructor

        public VeterinaryEventModel()
        {

        }

        #endregion

        #region Properties

        public List<VeterinaryEventMedicalProcedureModel> MedicalProcedures { get; set; }

        /// <summary>
        /// Flattens every procedure's list into one new list on each read, keeping procedure order.
        /// It is null when MedicalProcedures is null and empty when that list is empty. JsonIgnore
        /// keeps it out of the payload.
        /// </summary>
        [JsonIgnore]
        [DispalyEvent("", IsDefault = true, IsList = true)]
        public List<DynamicLocalizationPairModel> AllEventModifiedProperties
        {
            get
            {
                if(MedicalProcedures == null)
                {
                    return null;
                }
                return MedicalProcedures.SelectMany(x => x.EventModifiedProperties).ToList();
            }
        }

        #endregion
    }
}
