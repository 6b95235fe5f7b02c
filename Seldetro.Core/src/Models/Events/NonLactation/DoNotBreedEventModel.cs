/*
 * Two non-lactation events, each with an optional expiration date and end date and a display text
 * for the expiration date. The do-not-breed event also carries an active flag.
 */
using System;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.Attributes;
using Seldetro.Core.IProviders;
using Seldetro.Core.Models.Reports.Client;
using MvvmCross;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Events.NonLactation
{
    public class DoNotBreedEventModel : NonLactationEventModel
    {
        #region Properties

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? ExpirationDate { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Computed on each read. With no expiration date it returns null. Otherwise it returns the
        /// date formatted with "d" by the IDateTimeProvider resolved from the MvvmCross IoC
        /// container, so that provider must be registered before this is read.
        /// </summary>
        [DispalyEvent("EventList_ExpirationDate", IsDefault = true)]
        public string DisplayDate
        {
            get
            {
                var date = default(string);
                if (ExpirationDate.HasValue)
                {
                    date = Mvx.IoCProvider.Resolve<IDateTimeProvider>().GetDateTimeFormatted(ExpirationDate.Value, "d");
                }
                return date;
            }
        }

        public bool Active { get; set; }

        #endregion
    }

    public class UnsortEventModel : NonLactationEventModel
    {
        #region Properties

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? ExpirationDate { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Same logic as the do-not-breed display date. EndDate plays no part in it.
        /// </summary>
        [DispalyEvent("EventList_ExpirationDate", IsDefault = true)]
        public string DisplayDate
        {
            get
            {
                var date = default(string);
                if (ExpirationDate.HasValue)
                {
                    date = Mvx.IoCProvider.Resolve<IDateTimeProvider>().GetDateTimeFormatted(ExpirationDate.Value, "d");
                }
                return date;
            }
        }

        #endregion
    }
}
