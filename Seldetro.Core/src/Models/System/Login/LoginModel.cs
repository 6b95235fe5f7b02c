/*
 * Holds the farm, user and feature data that JSON deserialization fills: farm id and name, server
 * state and display version, user, premium trial info, third-party and biz-mode parameters,
 * supported client versions, time zone, contact link and several feature switches. Enum fields go
 * through StringEnumNotExistConverter, and only SupportedVersions has an explicit JSON name.
 */
using System;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.System.About;
using Seldetro.Core.Models.System.BizModel;
using Seldetro.Core.Models.System.Login;
using Newtonsoft.Json;
using Seldetro.Core.Enums;
using Seldetro.Core.Converters;

namespace Seldetro.Core.Models.System.Login
{
    public class LoginModel
    {
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        [Obsolete]
        public FarmMode FarmMode { get; set; }

        public LinkParametersModel ThirdPartyParameters { get; set; }
        public BizModeModel BizModeParameters { get; set; }

        public string FarmId { get; set; }
        [Obsolete]
        public string FarmPackage { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public SystemState? ServerStatus { get; set; }
        public string DisplayVersion { get; set; }

        public UserModel User { get; set; }

        public string FarmName { get; set; }

        public PremiumTrialInfoModel PremiumTrialInfo { get; set; }


        private string _thirdPartyName;

        [JsonProperty(PropertyName = "supportedVersions")]
        public SupportedClientVersionsModel SupportedVersions { get; set; }

        public bool IsSortingEnabled { get; set; }

        public TimeZone TimeZone { get; set; }

        public bool IsLedOperationEnabled { get; set; }

        public bool IsLedOperationSupported { get; set; }

        public string ContactUsUrl { get; set; }

        /// <summary>
        /// A null or empty value is stored as "None", so after any set the name is never empty;
        /// before the first set it is still null.
        /// </summary>
        public string ThirdPartyName
        {
            get => _thirdPartyName;
            set => _thirdPartyName = string.IsNullOrEmpty(value) ? "None" : value;
        }

        public bool IsTerminalModeEnabled { get; set; }

        public bool IsBizModel { get; set; }

        public bool GroupGraphSupported { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ScaleUnit ScaleUnitType { get; set; }
    }
}
