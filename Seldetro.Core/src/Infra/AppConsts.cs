using System;

namespace Seldetro.Core.Infra
{
    /// <summary>
    /// General Static Class for Application Constants
    /// </summary>
    public class AppConsts
    {
        /// <summary>
        /// String representing an invalid value from API
        /// </summary>
        public const string NAN = "nan";

        /// <summary>
        /// English Keyword for NONE
        /// </summary>
        public const string NoneKeyWord = "None";

        /// <summary>
        /// Default Language File (Used for Test Env)
        /// </summary>
        public const string DefaultLanguageFile = "en-us";

        /// <summary>
        /// Thai Language File
        /// </summary>
        public const string ThaiLanguageFile = "th-th";

        /// <summary>
        /// General namespace for the app
        /// </summary>
        public const string GeneralNamespace = "Seldetro";

        /// <summary>
        /// Used by LED Lightning, eSense Lift and Connect devices 
        /// </summary>
        public const int UDPPort = 2418;

        /// <summary>
        /// Easier for debugging while developing the app.
        /// </summary>
        /// <returns><c>true</c>, if mode was devd, <c>false</c> otherwise.</returns>
        public static bool IsDevMode() { return false; }

        /// <summary>
        /// Class Holding License Keys of Different 3rd Party
        /// </summary>
        public class LicenseKeys
        {
            /// <summary>
            /// Syncfusion License Key to manage PDf Files
            /// </summary>
            public const string SyncfusionLicenseKey = "YOUR_SYNCFUSION_LICENSE_KEY";
            /// <summary>
            /// License Key of Bugfender Logger
            /// </summary>
            public const string BugfenderActivateLoggerKey = "YOUR_BUGFENDER_KEY";
            /// <summary>
            /// Crash Analytics Key for Android
            /// </summary>
            public const string RaygunAndroidKey = "YOUR_RAYGUN_ANDROID_KEY"; 
            /// <summary>
            /// Crash Analytics Key for IOS
            /// </summary>
            public const string RaygunIosKey = "YOUR_RAYGUN_IOS_KEY";
        }

        /// <summary>
        /// List of tags used in the app logger
        /// </summary>
        public class LogTag
        {
            /// <summary>
            /// Setup Tag (Start Up)
            /// </summary>
            public const string SetupTag = "SETUP";

            /// <summary>
            /// Splash Screen Tag 
            /// </summary>
            public const string SplashTag = "SPLASH";

            /// <summary>
            /// User Login Tag
            /// </summary>
            public const string LoginTag = "LOGIN";

            /// <summary>
            /// App Crash Tag
            /// </summary>
            public const string Crash = "CRASH";

            /// <summary>
            /// Internet Connectivity Tag
            /// </summary>
            public const string Connectivity = "CONNECTIVITY";

            /// <summary>
            /// App Navigation Tag
            /// </summary>
            public const string Navigation = "NAVIGATION";

            /// <summary>
            /// Error Tag
            /// </summary>
            public const string Error = "ERROR";

            /// <summary>
            /// App Alert Tag
            /// </summary>
            public const string Alert = "ALERT";

            /// <summary>
            /// Apps Realm DB Tag
            /// </summary>
            public const string Cache = "CACHE";

            /// <summary>
            /// Compatabilty Tag (Returning outdated content from server)
            /// </summary>
            public const string Compatibility = "COMPABILITY";

            /// <summary>
            /// Api Tag
            /// </summary>
            public const string Api = "API";

            /// <summary>
            /// Exception Tag
            /// </summary>
            public const string Exception = "EXCEPTION";

            /// <summary>
            /// Regular Debug Tag that can be seened while running App in debug mode
            /// </summary>
            public const string Debug = "DEBUG";

            /// <summary>
            /// Errors Related to Processing Messages from USB communication devices, such as Eid Wand
            /// </summary>
            public const string WandTag = "WAND";

            /// <summary>
            /// Tag for translating language
            /// </summary>
            public const string TranslationsTag = "TRANSLATION";

            /// <summary>
            /// Communication Directly to  1.0/2.0 LED via UDP multicast input device
            /// </summary>
            public const string DirectIp = "DIRECTIP";
        }

        /// <summary>
        /// Filter and Sort Keys
        /// </summary>
        public class Filter
        {
            /// <summary>
            /// Ascending order
            /// </summary>
            public const string Sort = "ASC";

            /// <summary>
            /// Logical AND for multiple filters
            /// </summary>
            public const string And = "And";

            /// <summary>
            /// Equal operator
            /// </summary>
            public const string Equal = "Eq";

            /// <summary>
            /// Not equal operator
            /// </summary>
            public const string NotEqual = "Ne";

            /// <summary>
            /// Gratter than operator 
            /// </summary>
            public const string GreaterThan = "Gt";

            /// <summary>
            /// Lesser than operator
            /// </summary>
            public const string LessThan = "Lt";

            /// <summary>
            /// Between <= to <= operator
            /// </summary>
            public const string Between = "IRn";

            /// <summary>
            /// Not between < to > operator
            /// </summary>
            public const string NotBetween = "ORn";

            /// <summary>
            /// In Filter (a list of values)
            /// </summary>
            public const string In = "In";
        }

        /// <summary>
        /// URLS of server/machine API
        /// </summary>
        public class Url
        {
            /// <summary>
            /// iOS store URL
            /// </summary>
            public const string IOS_Store_Url = "https://itunes.apple.com/us/app/sensetime/id0000000000";

            /// <summary>
            /// Android store URL
            /// </summary>
            public const string Andorid_Store_Url = "https://play.google.com/store/apps/details?id=com.example.sensetime";

            /// <summary>
            /// Reverse Proxy Server URL
            /// </summary>
            public const string Base_ReverseProxy_Dev_Url = "https://rp-df-ml-dev.herdapp.example/ReverseProxy/rest/api";
            /// <summary>
            /// Reverse Proxy Server URL
            /// </summary>
            public const string Base_ReverseProxy_Beta_Url = "https://rp-df-ml-beta.herdapp.example/ReverseProxy/rest/api";
            /// <summary>
            /// Reverse Proxy Server URL
            /// </summary>
            public const string Base_ReverseProxy_Prod_Url = "https://rp-df-ml.herdapp.example/ReverseProxy/rest/api";

            /// <summary>
            /// Real time machine/device rest api
            /// </summary>
            public const string Rest_Api_Url_Format = "http://{0}/api";

            /// <summary>
            /// IMS Server URL
            /// </summary>
            public const string Base_Ims_Dev_Url = "https://ims-dev-api.herdapp.example/api/v2";
            /// <summary>
            /// IMS Server URL
            /// </summary>
            public const string Base_Ims_Beta_Url = "https://ims-beta-api.herdapp.example/api/v2";
            /// <summary>
            /// IMS Server URL
            /// </summary>
            public const string Base_Ims_Prod_Url = "https://ims-prod-api.herdapp.example/api/v2";

            /// <summary>
            /// Data Fetcher Server URL (Actually used...)
            /// </summary>
            public const string Base_DataFetcher_Dev_Url = "https://df-data-fetcher-dev.herdapp.example";

            /// <summary>
            /// Data Fetcher Server URL (Actually used...)
            /// </summary>
            public const string Base_DataFetcher_Beta_Url = "https://df-data-fetcher-beta.herdapp.example";

            /// <summary>
            /// Data Fetcher Server URL (Actually used...)
            /// </summary>
            public const string Base_DataFetcher_Prod_Url = "https://df-data-fetcher.herdapp.example";

            /// <summary>
            /// Projection Parameter Key
            /// </summary>
            public const string ProjectionKey = "projection";

            /// <summary>
            /// Available Event List Key
            /// </summary>
            public const string AvailableEventsKey = "availableEvents";

            /// <summary>
            /// Meta Data Key
            /// </summary>
            public const string MetadataKey = "metaData";

            /// <summary>
            /// Cows Key
            /// </summary>
            public const string CowsKey = "cows";

            /// <summary>
            /// Milk
            /// </summary>
            public const string MilkKey = "milk";

            /// <summary>
            /// Abnormal Cows
            /// </summary>
            public const string AbnormalKey = "abnormal";

            /// <summary>
            /// Animal Info Key
            /// </summary>
            public const string AnimalInfoKey = "animalInfo";

            /// <summary>
            /// Animal Info Meta Data Key
            /// </summary>
            public const string AnimalInfoMetaDataKey = "animalInfoMetaData";

            /// <summary>
            /// Group Meta Data Key
            /// </summary>
            public const string GroupsMetaDataKey = "groupsMetaData";

            /// <summary>
            /// Cow MetaData Key
            /// </summary>
            public const string CowsMetaDataKey = "cowsMetaData";

            /// <summary>
            /// Males MetaData Key
            /// </summary>
            public const string MalesMetaDataKey = "malesMetaData";

            /// <summary>
            /// Type Key
            /// </summary>
            public const string TypeKey = "type";

            /// <summary>
            /// Sort Key
            /// </summary>
            public const string SortKey = "sort";

            /// <summary>
            /// Long Html Key
            /// </summary>
            public const string LongKey = "Long";

            /// <summary>
            /// True Bool
            /// </summary>
            public const string TrueKey = "true";
            /// <summary>
            /// False Bool
            /// </summary>
            public const string FalseKey = "false";

            /// <summary>
            /// Limit Key
            /// </summary>
            public const string LimitKey = "limit";

            /// <summary>
            /// Resoluiton Key
            /// </summary>
            public const string ResolutionKey = "resolution";

            /// <summary>
            /// Result Key
            /// </summary>
            public const string ResultKey = "Result";
            /// <summary>
            /// Refresh Key
            /// </summary>
            public const string IsRefreshKey = "isRefresh";
            /// <summary>
            /// Events Timeline Key
            /// </summary>
            public const string EventsTimeline = "eventsTimeline";
            /// <summary>
            /// Use Default Filter Key
            /// </summary>
            public const string UseDefualtFilterKey = "useDefaultFilter";
            /// <summary>
            /// Filter Column Name key
            /// </summary>
            public const string FilterColumnNameKey = "filterColumnName";
            /// <summary>
            /// Filter Value key
            /// </summary>
            public const string FilterValueKey = "filterValue";
            /// <summary>
            /// Filter Key
            /// </summary>
            public const string FilterKey = "filter";
            /// <summary>
            /// Include Filter Meta data Key
            /// </summary>
            public const string IncludeFilterMetaDataKey = "includeFilterMetaData";
            /// <summary>
            /// Past Report Time Key
            /// </summary>
            public const string PastReportTime = "pastReportTime";
            /// <summary>
            /// Upgrade Available Key
            /// </summary>
            public const string UpgradeAvailable = "upgradeavailable";
            /// <summary>
            /// Filter All Key
            /// </summary>
            public const string FilterAll = "all";
            /// <summary>
            /// Relative Week Key
            /// </summary>
            public const string RelativeWeek = "relativeWeek";
            /// <summary>
            /// Shift Id Key
            /// </summary>
            public const string ShiftIdKey = "shiftId";

            /// <summary>
            /// Correlation ID Key
            /// </summary>
            public const string CorrelationId = "correlationId";

            /// <summary>
            /// Filter Health And Dim Key
            /// </summary>
            public const string FilterHealthAndDimKey = "healthAndDim";
            #region Url Accessors
            /// <summary>
            /// Get License Agreement Link (based on farm mode)
            /// </summary>
            /// <param name="farmMode"> Farm Mode Dairy/Beef</param>
            /// <returns> Web URU</returns>
            public static string GetLicenseAgreementLink(Models.Enums.FarmMode farmMode)
            {
                // Only Dairy gets the dairy page; every other FarmMode value, including any added
                // later, falls through to the beef page below.
                if (farmMode == Models.Enums.FarmMode.Dairy)
                {
                    // The fragment after '#' selects the end-user agreement section within the
                    // shared dairy legal page, so the same page also serves the terms and privacy
                    // links.
                    return "http://www.herdapp.example/end-user-system-license-agreement/legal.html#END-USER";
                }

                // Beef and any non-Dairy mode share this link, so adding a new farm mode needs a
                // branch above if it should not land on the beef page.
                return "http://www.herdapp.example/END-USER-SYSTEM-LICENSE-AGREEMENT-beef/legal-beef.html#END-USER";
            }

            /// <summary>
            /// Get Terms of Us Link
            /// </summary>
            /// <param name="farmMode">Dairy/Beef</param>
            /// <param name="bizModel">Go/Up</param>
            /// <returns> Web Uru</returns>
            public static string GetTermsOfUseLink(Models.Enums.FarmMode farmMode, Models.System.BizModel.BizModelState bizModel)
            {
                // The farm mode is checked first and picks the legal page; the business model then
                // only picks the section anchor within that page.
                if (farmMode == Models.Enums.FarmMode.Dairy)
                {
                    // Any BizModelState other than Go or Up reaches the default branch and gets
                    // the page without a section anchor.
                    switch (bizModel)
                    {
                        // Go model: dairy page, Go terms section.
                        case Models.System.BizModel.BizModelState.Go:
                            // Web servers may treat path case as significant, so the path casing
                            // must be kept exactly as published when editing these strings.
                            return "http://www.herdapp.example/end-user-system-license-agreement/legal.html#TERMS-OF-USE-GO-MODEL";
                        // Up model: dairy page, Up terms section.
                        case Models.System.BizModel.BizModelState.Up:
                            // This path differs in case from the Go link above; keep each string
                            // as it is unless the published page moves.
                            return "http://www.herdapp.example/END-USER-SYSTEM-LICENSE-AGREEMENT/legal.html#TERMS-OF-USE-UP-MODEL";
                        // Fallback for unlisted or unset business models: opens the page top
                        // instead of a section.
                        default:
                            // No anchor here, so the browser shows the start of the page.
                            return "http://www.herdapp.example/END-USER-SYSTEM-LICENSE-AGREEMENT/legal.html";
                    }
                }

                // Reached for every farm mode other than Dairy, with the same Go, Up and fallback
                // split as the dairy branch.
                switch (bizModel)
                {
                    // Go model: beef page, Go terms section.
                    case Models.System.BizModel.BizModelState.Go:
                        // Same anchor name as the dairy Go link, so both pages must keep that
                        // section id for the deep link to land.
                        return "http://www.herdapp.example/END-USER-SYSTEM-LICENSE-AGREEMENT-beef/legal-beef.html#TERMS-OF-USE-GO-MODEL";
                    // Up model: beef page, Up terms section.
                    case Models.System.BizModel.BizModelState.Up:
                        // Same anchor name as the dairy Up link on the beef page.
                        return "http://www.herdapp.example/END-USER-SYSTEM-LICENSE-AGREEMENT-beef/legal-beef.html#TERMS-OF-USE-UP-MODEL";
                    // Fallback for unlisted business models on the beef side.
                    default:
                        // No anchor, so the beef page opens at its start.
                        return "http://www.herdapp.example/END-USER-SYSTEM-LICENSE-AGREEMENT-beef/legal-beef.html";
                }
            }

            /// <summary>
            /// Get PrivacyPolicy Link
            /// </summary>
            /// <param name="farmMode">Dairy/Beef</param>
            /// <returns>Web URL </returns>
            public static string GetPrivacyPolicyLink(Models.Enums.FarmMode farmMode)
            {
                // Like the licence link, only Dairy picks the dairy page and every other mode gets
                // the beef one.
                if (farmMode == Models.Enums.FarmMode.Dairy)
                {
                    // Same dairy legal page as the licence link, with the privacy section anchor.
                    return "http://www.herdapp.example/end-user-system-license-agreement/legal.html#privacy";
                }

                // Beef page with the privacy anchor; also returned for any non-Dairy mode.
                return "http://www.herdapp.example/END-USER-SYSTEM-LICENSE-AGREEMENT-beef/legal-beef.html#privacy";
            }

            /// <summary>
            /// Get Regulatory Information Link
            /// </summary>
            /// <returns> Web URL</returns>
            public static string GetRegulatoryInformationLink()
            {
                // The space in the file name is percent-encoded as %20 so the string can be opened
                // as a URL directly; this link does not depend on farm mode or business model.
                return "http://www.herdapp.example/images/LEGAL/new/eSense%20Flex_Regulatory-Info.pdf";
            }
            #endregion
        }

        /// <summary>
        /// Color Strings used in the app
        /// </summary>
        public class Colors
        {
            /// <summary>
            /// Red from open source library
            /// </summary>
            public const string RedOpen = "#e32323";
            /// <summary>
            /// Pink from open source library
            /// </summary>
            public const string PinkOpen = "#db2173";
            /// <summary>
            /// Basic primitive White color
            /// </summary>
            public const string White = "#FFFFFF";
            /// <summary>
            /// Basic primitive Black color
            /// </summary>
            public const string Black = "#FF000000";

            /// <summary>
            /// Background Gradiant Color Manual, if not used, we have gradiates by millis intervals built in xaml
            /// </summary>
            public static readonly string[] BackgroundGradientColor = new string[] { BlueDeepDark, BlueDeepDark, "#043946", "#03434E", "#02565C", "#007D79" };

            /// <summary>
            /// Background gradient Manual poisition, if not used, we have gradiates by millis intervals built in xaml
            /// </summary>
            public static readonly float[] BackgroundGradientPosition = new float[] { 0.0f, 0.26f, 0.48f, 0.66f, 0.81f, 1.0f };

            /// <summary>
            /// Brown dark
            /// </summary>
            public const string BrownDark = "#643E17";
            /// <summary>
            /// Brown Middle
            /// </summary>
            public const string BrownMiddle = "#B0732A";
            /// <summary>
            /// Brown Light
            /// </summary>
            public const string BrownLight = "#E2AA50";

            /// <summary>
            /// Purple dark one
            /// </summary>
            public const string PurpleDark = "#B14C9B";
            /// <summary>
            /// Purple deep dark (for LEDs)
            /// </summary>
            public const string PurpleDeepDark = "#3b4570";
            /// <summary>
            /// Purple middle
            /// </summary>
            public const string PurpleMiddle = "#AA64AA";

            /// <summary>
            /// Default Purple Color
            /// </summary>
            public const string Purple = "#9b95c9";

            /// <summary>
            /// Purple light one
            /// </summary>
            public const string PurpleLight = "#D9BDD7";

            /// <summary>
            /// Green Dark one (Milky)
            /// </summary>
            public const string GreenDark = "#93C83D";
            /// <summary>
            /// Green Middle (Milky)
            /// </summary>
            public const string GreenMiddle = "#B6D458";
            /// <summary>
            /// Green Deep Middle
            /// </summary>
            public const string GreenDeepMiddle = "#006F64";
            /// <summary>
            /// Green Deep Dark
            /// </summary>
            public const string GreenDeepDark = "#01646E";
            /// <summary>
            /// Green Deep Light
            /// </summary>
            public const string GreenDeepLight = "#007D79";

            /// <summary>
            /// Elm
            /// </summary>
            public const string Elm = "#168C84";

            /// <summary>
            /// Yellow Green Dark (OLD)
            /// </summary>
            public const string YellowGreenDark = "#819E3D";
            /// <summary>
            /// Yellow Green middle (OLD)
            /// </summary>
            public const string YellowGreenMiddle = "#B3C235";
            /// <summary>
            /// Yellow Green Light (OLD)
            /// </summary>
            public const string YellowGreenLight = "#D4DE25";

            /// <summary>
            /// Turquoise Dark one
            /// </summary>
            public const string TurquoiseDark = "#178B82";
            /// <summary>
            /// Turquoise Middle one
            /// </summary>
            public const string TurquoiseMiddle = "#56BFB4";
            /// <summary>
            /// Turquoise Light one
            /// </summary>
            public const string TurquoiseLight = "#BAD7D6";
            /// <summary>
            /// DutchWhite (LED)
            /// </summary>
            public const string DutchWhite = "#bae1f3";

            /// <summary>
            /// OLD LED
            /// </summary>
            public const string Turquoise = "#D0E8E6";
            /// <summary>
            /// OLD LED
            /// </summary>
            public const string BrightCyan = "#56c3b8";

            /// <summary>
            /// Yellow
            /// </summary>
            public const string Yellow = "#FFCC08";

            /// <summary>
            /// Orange
            /// </summary>
            public const string Orange = "#DF9226";

            /// <summary>
            /// Blue Deep one
            /// </summary>
            public const string BlueDeep = "#2978A0";
            /// <summary>
            /// Blue Light one
            /// </summary>
            public const string BlueLight = "#1999D6";
            /// <summary>
            /// SoftBlue Deep one
            /// </summary>
            public const string SoftBlue = "#5EB7E2";

            /// <summary>
            /// Blue Very Light
            /// </summary>
            public const string BlueVeryLight = "#D1EBF7";

            /// <summary>
            /// Red Light (OLD)
            /// </summary>
            public const string RedLight = "#F04C39";
            /// <summary>
            /// Red Middle (OLD)
            /// </summary>
            public const string RedMiddle = "#E42420";
            /// <summary>
            /// Red Dark one
            /// </summary>
            public const string RedDark = "#A51E22";

            /// <summary>
            /// GrayDeep one
            /// </summary>
            public const string GrayDeep = "#59595C";
            /// <summary>
            /// GrayMiddle one
            /// </summary>
            public const string GrayMiddle = "#9FA1A1";
            /// <summary>
            /// GrayLight one
            /// </summary>
            public const string GrayLight = "#EBEAEB";

            /// <summary>
            /// Blue Deep Dark One
            /// </summary>
            public const string BlueDeepDark = "#003040";
            /// <summary>
            /// Blue Purple darkish one
            /// </summary>
            public const string BluePurpleDark = "#6e6e9f";

            /// <summary>
            /// Blue whale one
            /// </summary>
            public const string BlueWhale = "#053040";
            /// <summary>
            /// Blue Middle one
            /// </summary>
            public const string BlueMiddle = "#0F45E5";

            /// <summary>
            /// Orange Light one
            /// </summary>
            public const string OrangeLight = "#f2d3a8";

            /// <summary>
            /// White Smoke one
            /// </summary>
            public const string WhiteSmoke = "#F4F4F4";

            /// <summary>
            /// White with low alpha (like 10) one
            /// </summary>
            public const string White_90T = "#1AFFFFFF";

            /// <summary>
            /// Light Grayish Cyan one
            /// </summary>
            public const string LightGrayishCyan = "#B8DBD8";

            /// <summary>
            /// Link Water one
            /// </summary>
            public const string LinkWater = "#CBCCCE";

            /// <summary>
            /// Cyan-ish Grayish one
            /// </summary>
            public const string Lambada = "#D1E8E6";

            /// <summary>
            /// Pink one
            /// </summary>
            public const string PinkBaby = "#FFBAB2";

            /// <summary>
            /// Ice one
            /// </summary>
            public const string Ice = "#e0eceb";
            /// <summary>
            /// Ice with low alpha
            /// </summary>
            public const string Ice40T = "#66e0eceb";

            /// <summary>
            /// Nobel one
            /// </summary>
            public const string Nobel = "#9b9b9b";

            /// <summary>
            /// Ziggurat one
            /// </summary>
            public const string Ziggurat = "#b9ddda";

            /// <summary>
            /// Faux Bubbles one
            /// </summary>
            public const string FauxBubbles = "#e7f8f6";

            /// <summary>
            /// Purple East Side one
            /// </summary>
            public const string PurpleEastSide = "#876eb6";

            /// <summary>
            /// Prelude one
            /// </summary>
            public const string Prelude = "#C5B5DC";

            /// <summary>
            /// Half Baked one
            /// </summary>
            public const string HalfBaked = "#89CBD0";

            /// <summary>
            /// Red Very Dark one
            /// </summary>
            public const string RedVeryDark = "#F04C39";

            /// <summary>
            /// Card View Shape Start Color
            /// </summary>
            public const string CardViewShapeStartColor = "#506D77";

            /// <summary>
            /// Card View Shape End One
            /// </summary>
            public const string CardViewShapeEndColor = "#628591";

            /// <summary>
            /// Clear Color
            /// </summary>
            public const string ClearColor = "#00000000";

            /// <summary>
            /// Card Background Color
            /// </summary>
            public const string BackgoundCardColor = "#4e6f7a";

            /// <summary>
            /// PurpleLight with low alpha
            /// </summary>
            public const string PurpleLight50T = "#80D9BDD7";

            /// <summary>
            /// Red Light with low alpha
            /// </summary>
            public const string RedLight50T = "#80F04C39";
            /// <summary>
            /// Red Very Light with low alpha
            /// </summary>
            public const string RedVeryLight30T = "#4DF04D3A";

            /// <summary>
            /// Turquoise light with low alpha
            /// </summary>
            public const string TurquoiseLight80T = "#CCBAD7D6";
            /// <summary>
            /// Turquoise middle with low alpha
            /// </summary>
            public const string TurquoiseMiddle80T = "#CC56BFB4";

            /// <summary>
            /// Blue light with low alpha
            /// </summary>
            public const string BlueLight50T = "#801999D6";

            /// <summary>
            /// Brown light with low alpha
            /// </summary>
            public const string BrownLight50T = "#80E2AA50";

            /// <summary>
            /// Gray middle with low alpha
            /// </summary>
            public const string GrayMiddle60T = "#999FA1A1";
            /// <summary>
            /// Gray middle with low alpha
            /// </summary>
            public const string GrayMiddle40T = "#669FA1A1";
            /// <summary>
            /// Gray middle with low alpha
            /// </summary>
            public const string GrayMiddle20T = "#339FA1A1";
            /// <summary>
            /// Gray light with low alpha
            /// </summary>
            public const string GrayLight20T = "#33EBEAEB";
            /// <summary>
            /// Gray deep with low alpha
            /// </summary>
            public const string GrayDeep60T = "#9959595C";

            /// <summary>
            /// White with very low alpha
            /// </summary>
            public const string White10T = "#1AFFFFFF";

            /// <summary>
            /// Purple Dark with low alpha
            /// </summary>
            public const string PurpleDark20T = "#33B14C9B";
            /// <summary>
            /// Purple Dark with low alpha
            /// </summary>
            public const string PurpleDark80T = "#CCB14C9B";

            /// <summary>
            /// Blue Light with alpha
            /// </summary>
            public const string BlueLight20T = "#331999D6";

            /// <summary>
            /// Yellow with alpha
            /// </summary>
            public const string Yellow20T = "#33FFCC08";
            /// <summary>
            /// White with 30% alpha
            /// </summary>
            public const string White30T = "#4DFFFFFF";
        }

        /// <summary>
        /// Keys used to save Objects in the local Database
        /// </summary>
        public class LocalCache
        {
            /// <summary>
            /// Returns the Username of the player
            /// </summary>
            public const string UserNameKey = "UserName";

            /// <summary>
            /// Retruns the password of the player
            /// </summary>
            public const string PasswordKey = "Password";

            /// <summary>
            /// Returns the Access token of the player account to the server (expires in 30 minutes)
            /// </summary>
            public const string AccessTokenKey = "AccessToken";

            /// <summary>
            /// Refresh Token of the player
            /// </summary>
            public const string RefreshTokenKey = "RefershToken";

            /// <summary>
            /// Farm Id the player's farm
            /// </summary>
            public const string FarmIdKey = "FarmId";

            /// <summary>
            /// Retruns Urls of the servers
            /// </summary>
            public const string UrlsKey = "Urls";

            /// <summary>
            /// Returns the base url of the IMS server
            /// </summary>
            public const string BaseUrlKey = "baseUrl";

            /// <summary>
            /// App Environment (Dev/Beta/Prod)
            /// </summary>
            public const string AppEnvironmentKey = "AppEnvironment";

            /// <summary>
            /// Level of verbosity for each app env (Dev/Beta/Prod)
            /// </summary>
            public const string AppVerbosityLevelKey = "AppVerbosityLevel";

            /// <summary>
            /// Is Eula Required key, used to track EULA below 3.0.0 to ask for the new EULA (It gives a flash screen in App Set up )
            /// </summary>
            public const string IsEulaRequiredKey = "IsEulaRequired";

            /// <summary>
            /// Farm Plan for local dashboard to read while debugging the app
            /// </summary>
            public const string FarmModePlan = "FarmModePlan";

            /// <summary>
            /// SMQ VS SMC plan for local dasboard to read while debugging the app
            /// </summary>
            public const string DiscoveryModelKey = "DiscoveryModel";

            /// <summary>
            /// Collecion of Frame Ids
            /// </summary>
            public const string FrameIdsKey = "FrameIds";

            /// <summary>
            /// Collection of Chart resources read while debugging the build
            /// </summary>
            public const string IosEmbeddedResourceKey = "ChartTest.iOS.Embedded.";

            /// <summary>
            /// Collection of Chart resources read while debugging the build
            /// </summary>
            public const string AndroidEmbeddedResourceKey = "ChartTest.Droid.Embedded.";

            /// <summary>
            /// IsLoggedIn Key
            /// </summary>
            public const string IsLoggedInKey = "UserLoggedIn";

            /// <summary>
            /// User Selected Language (Language Service)
            /// </summary>
            public const string UserLanguageKey = "UserLanguage";

            /// <summary>
            /// Led/Lightning Key 1 or 2
            /// </summary>
            public const string LedLightningKey = "LedLightning";

            /// <summary>
            /// Last IP address used to pair led ligghtning with off site testing in last version of the app (_)
            /// </summary>
            public const string LastNetworkIpKey = "LastNetworkIp";

            /// <summary>
            /// DirectIp Key (used with geofencing 1025/v2)
            /// </summary>
            public const string DirectIpEnabled = "DirectIpEnabled";

            /// <summary>
            /// Dictionary of translations that gets serialized to a JSON Dictionary Format
            /// </summary>
            public const string UserLanguageDictionaryKey = "UserLanguageDictionary";

            /// <summary>
            /// Sync Outbox Key
            /// </summary>
            public const string OutboxKey = "Outbox";

            /// <summary>
            /// Search Drop Down List 
            /// </summary>
            public const string SearchListKey = "SearchList";

            /// <summary>
            /// Breeding/Heat Graph
            /// </summary>
            public const string RepoductionGraphKey = "RepoductionGraph";

            /// <summary>
            /// Health Graph
            /// </summary>
            public const string HealthGraphKey = "HealthGraph";

            /// <summary>
            /// Shift Milk Graph
            /// </summary>
            public const string ShiftMilkGraphKey = "ShiftMilkGraph";

            /// <summary>
            /// Finshing Health
            /// </summary>
            public const string FinishingHealthGraphKey = "FinishingHealthGraph";

            /// <summary>
            /// Branch Heat Stress
            /// </summary>
            public const string BranchHeatStressGraphKey = "BranchHeatStressGraph";

            /// <summary>
            /// Group Heat Stress
            /// </summary>
            public const string GroupHeatStressGraphKey = "GroupHeatStressGraph";
            
            /// <summary>
            /// Group Daily Heat Stress Graph
            /// </summary>
            public const string GroupDailyHeatStressGraphKey = "GroupDailyHeatStressGraph";

            /// <summary>
            /// Finishing Group Daily Heat Stress Graph Key
            /// </summary>
            public const string FinishingGroupDailyHeatStressGraphKey = "FinishingGroupDailyHeatStressGraph";

            /// <summary>
            /// All Sire List Data
            /// </summary>
            public const string AllSireListsKey = "AllSireLists";

            /// <summary>
            /// All Reports
            /// </summary>
            public const string AllReportslKey = "AllReportsl";

            /// <summary>
            /// Premium Trial Status
            /// </summary>
            public const string PremiumTrialKey = "PremiumTrial";

            /// <summary>
            /// All KPIs
            /// </summary>
            public const string AllKpis = "AllKpis";

            /// <summary>
            /// Update Version Requested
            /// </summary>
            public const string UpdateVersionRequestedKey = "UpdateVersionRequested";
            /// <summary>
            /// Version is ready for installation
            /// </summary>
            public const string VersionIsReadyForInstallationKey = "VersionIsReadyForInstallation";
            /// <summary>
            /// Install Version Requested
            /// </summary>
            public const string InstallVersionRequestedKey = "InstallVersionRequested";
            
            /// <summary>
            /// Wand (USB Device)
            /// </summary>
            public const string UseWandKey = "UseWand";

            /// <summary>
            /// Last working list
            /// </summary>
            public const string LastWandSession = "LastWandSession";

            /// <summary>
            /// Device Name of Last Pairred Wand
            /// </summary>
            public const string LastWandDevice = "LastWandDevice";

            /// <summary>
            /// Class Holding Keys that used in the unit's RAM
            /// </summary>
            public class Memory
            {
                /// <summary>
                /// List of LED/Li reports)
                /// </summary>
                public const string LedReportListKey = "LedReportList";

                /// <summary>
                /// Psuedo localization in release mode ((Sent translations from server are changed locally for testing other langauges )
                /// This isn't usef for production 
                /// </summary>
                public const string IsPsuedoLocalizationEnabledKey = "isPsuedoLocalization";

                /// <summary>
                ///  what to do with the psuedo localization true = language toggles
                /// </summary>
                public const string PsuedoLocalizationValueKey = "PsuedoLocalizationValue";
            }
        }

        /// <summary>
        /// List of Vector Images Used in the App
        /// </summary>
        public class IconVectors
        {
            /// <summary>
            /// Hyper link gray teal one
            /// </summary>
            public const string Link = "link";
            /// <summary>
            /// Next icon one
            /// </summary>
            public const string Next = "next";
            /// <summary>
            /// Previous icon one
            /// </summary>
            public const string Previous = "previous";

            /// <summary>
            /// Trend Increase icon one
            /// </summary>
            public const string TrendIncrease = "trend_increase";
            /// <summary>
            /// Trend Decrease icon one
            /// </summary>
            public const string TrendDecrease = "trend_decrease";
            /// <summary>
            /// Trend no change icon one
            /// </summary>
            public const string TrendNoChange = "trend_no_change";

            /// <summary>
            /// Add Item icon one
            /// </summary>
            public const string AddItem = "add_item";

            /// <summary>
            /// Calf icon one
            /// </summary>
            public const string Calving = "calving";
            /// <summary>
            /// Gun with Sperm icon one
            /// </summary>
            public const string Breeding = "breeding";
            /// <summary>
            /// Sperm painting icon one
            /// </summary>
            public const string PositivePregnancyCheck = "preg_check_result_positive";
            /// <summary>
            /// Sperm Circle with line across icon one
            /// </summary>
            public const string NegativePregnancyCheck = "preg_check_result_negative";
            /// <summary>
            /// Question mark like sperm icon one
            /// </summary>
            public const string UncertainPregnancyCheck = "preg_check";
            /// <summary>
            /// Cud with line across icon one
            /// </summary>
            public const string DryOff = "dry_off";
            /// <summary>
            /// Angry Calf on broken egg pieces leaving a sign icon one
            /// </summary>
            public const string Abortion = "abortion";

            /// <summary>
            /// Add Tag Icon one
            /// </summary>
            public const string AssignTag = "tag_assign";
            /// <summary>
            /// Remove Tag Icon one
            /// </summary>
            public const string RemoveTag = "tag_remove";
            /// <summary>
            /// Change Tag Icon one
            /// </summary>
            public const string ChangeTag = "tag_change";
            /// <summary>
            /// Update Tag Icon one
            /// </summary>
            public const string UpdateTag = "tag_update";

            /// <summary>
            /// Change Group Icon one
            /// </summary>
            public const string ChangeGroup = "group";

            /// <summary>
            /// Young Stock Icon one
            /// </summary>
            public const string YoungStock = "young_stock";
            /// <summary>
            /// Culling Icon one
            /// </summary>
            public const string Culling = "culling";
            /// <summary>
            /// Sorting icon one
            /// </summary>
            public const string Sorting = "sorting";
            /// <summary>
            /// QuickSort Icon one
            /// </summary>
            public const string QuickSort = "quicksort";
            /// <summary>
            /// Unsort icon one
            /// </summary>
            public const string Unsort = "unsort";

            /// <summary>
            /// Cow with exclaimation mark icon one
            /// </summary>
            public const string Birth = "birth";
            /// <summary>
            /// Cud in Pain icon one
            /// </summary>
            public const string Distress = "distress";
            /// <summary>
            /// Gun with Hand icon one
            /// </summary>
            public const string Heat = "heat";
            /// <summary>
            /// Nerd Cow holding a clip board icon one
            /// </summary>
            public const string Health = "health";

            /// <summary>
            /// Calenedar Icon one
            /// </summary>
            public const string Calendar = "calendar";
            /// <summary>
            /// Calendar with line for do not breed icon one
            /// </summary>
            public const string DoNotBreed = "do_not_breed";
            /// <summary>
            /// Calendar with hand icon one
            /// </summary>
            public const string AllowBreed = "allow_breeding";
            /// <summary>
            /// Cow with plus icon one
            /// </summary>
            public const string HerdEntry = "add_cow";

            /// <summary>
            /// Cancel Font awesome 32  one
            /// </summary>
            public const string Cancel = "cancel";
            /// <summary>
            /// Save font awesome 32 one
            /// </summary>
            public const string Save = "save";
            /// <summary>
            /// Add font awesome 32 one
            /// </summary>
            public const string Add = "add";

            /// <summary>
            /// Cow one font awesome 32
            /// </summary>
            public const string Cow = "cow";
           
            /// <summary>
            /// Plus Sign font awesome 32 one   
            /// </summary>
            public const string EditorDatePicker = "editor_date_picker"; 
            /// <summary>
            /// Apply font awesome 32 one
            /// </summary>
            public const string Apply = "apply"; 

            /// <summary>
            /// Graph Area Series one
            /// </summary>
            public const string GraphSeriesArea = "graph_series_area"; 
            /// <summary> 
            /// Grpah Bar Series one
            /// </summary>
            public const string GraphSeriesBars = "graph_series_bars";  
            /// <summary>
            /// Graph Line Series one
            /// </summary>
            public const string GraphSeriesLine = "graph_series_line";

            /// <summary>
            /// Dry cow nerd Icon one
            /// </summary>
            public const string StatusDry = "status_dry";
            /// <summary>
            /// happy Kissing Cow Icon one
            /// </summary>
            public const string StatusFresh = "status_fresh";
            /// <summary>
            /// Awake Calf icon one
            /// </summary>
            public const string StatusCalf = "status_calf";
            /// <summary>
            /// Black and brown Steer icon one
            /// </summary>
            public const string StatusSteer = "status_steer";
            /// <summary>
            /// Bull Calf about to cull icon one
            /// </summary>
            public const string StatusBullCalfFinish = "status_bull_calf_finish";
            /// <summary>
            /// Brown standing sleeping calf icon one
            /// </summary>
            public const string StatusBullCalf = "status_heifer_beef";
            /// <summary>
            /// Pregnant Cow injected icon one
            /// </summary>
            public const string StatusInseminated = "status_inseminated";
            /// <summary>
            /// Not Pregnant Cow pink with gun icon one
            /// </summary>
            public const string StatusOpen = "status_open";
            /// <summary>
            /// Pregnant Sitting Cow with sperm mouth (red) icon one
            /// </summary>
            public const string StatusPregnant = "status_pregnant";
            /// <summary>
            /// Cow gun arm your ready sperm tail icon one
            /// </summary>
            public const string StatusReady = "status_ready";
            /// <summary>
            /// Standing calf with brownish pink tongue icon one
            /// </summary>
            public const string StatusHeifer = "status_heifer";
            /// <summary>
            /// Asset name for the status icon; the value must match the image resource name in the
            /// platform projects.
            /// </summary>
            public const string StatusBefore = "status_before";
            /// <summary>
            /// No heat cow icon one
            /// </summary>
            public const string StatusNoHeat = "status_no_heat";
            /// <summary>
            /// Polit nerd bent over texting icon one
            /// </summary>
            public const string StatusOpenNoHeat = "status_open_no_heat";
            /// <summary>
            /// Calf whos mouth is wet, eyes tired icon one
            /// </summary>
            public const string StatusColostrum = "status_colostrum";
            /// <summary>
            /// Calf More awake, mouth kind of opn icon one
            /// </summary>
            public const string StatusMilk = "status_milk";

            /// <summary>
            /// Empty checkbox checked icon one
            /// </summary>
            public const string WhiteCheckboxChecked = "defualt_checkbox_seleced";
            /// <summary>
            /// Empty checkbox unchecked icon one
            /// </summary>
            public const string WhiteCheckboxUnchecked = "defualt_checkbox_not_selected";

            /// <summary>
            /// Filled checkbox checked one
            /// </summary>
            public const string CheckboxChecked = "checkbox_checked"; 
            /// <summary>
            /// Filled checkbox unchecked  one
            /// </summary>
            public const string CheckboxUnchecked = "checkbox_unchecked"; 

            /// <summary>
            /// delete
            /// </summary>
            public const string EditorDelete = "editor_delete";
            /// <summary>
            /// Drop down Arrow
            /// </summary>
            public const string EditorDropDown = "editor_drop_down";
            /// <summary>
            /// Editor Arrow Up
            /// </summary>
            public const string EditorUp = "editor_up";

            /// <summary>
            /// Edit icon one
            /// </summary>
            public const string Edit = "edit";
            /// <summary>
            /// Reporst reported directly from machines one
            /// </summary>
            public const string Events = "events";
            /// <summary>
            /// Star Shaped outline one
            /// </summary>
            public const string Favorites = "favorites";
            /// <summary>
            /// Block World
            /// </summary>
            public const string FavoritesRemove = "favorites_remove"; 
            /// <summary>
            /// Graphs icon one
            /// </summary>
            public const string Graphs = "graphs";
            /// <summary>
            /// Wrench and fork icon one
            /// </summary>
            public const string Maintenance = "maintenance";
            /// <summary>
            /// Note taking icon one
            /// </summary>
            public const string Note = "note";
            /// <summary>
            /// Cancel icon one
            /// </summary>
            public const string Remove = "remove";

            /// <summary>
            /// Report Background (Tensor Flow)
            /// </summary>
            public const string ReportHeaderBackground = "report_header_background";
            /// <summary>
            /// Stop one
            /// </summary>
            public const string Stop = "stop";
            /// <summary>
            /// Check Mark
            /// </summary>
            public const string Succseeded = "succeeded";
            /// <summary>
            /// X
            /// </summary>
            public const string Error = "error";

            /// <summary>
            /// Login Background
            /// </summary>
            public const string LoginBackground = "login_background";

            /// <summary>
            /// Sensetime Logo
            /// </summary>
            public const string SensetimeLogo = "dataflow_logo";
            /// <summary>
            /// Sensetime Login Button
            /// </summary>
            public const string LoginButton = "login_button";

            /// <summary>
            /// I icon one
            /// </summary>
            public const string About = "about";
            /// <summary>
            /// Gear wheels one
            /// </summary>
            public const string Dashboard = "dashboard";
            /// <summary>
            /// Gear icon one
            /// </summary>
            public const string Settings = "settings";
            /// <summary>
            /// Reports one
            /// </summary>
            public const string Reports = "reports";
            /// <summary>
            /// Hamburger one icon one
            /// </summary>
            public const string Menu = "menu";
            /// <summary>
            /// Hamburger menu white one
            /// </summary>
            public const string MenuMobile = "mobile_menu";

            /// <summary>
            /// Log out one
            /// </summary>
            public const string Logout = "logout";
            /// <summary>
            /// Backwords action one
            /// </summary>
            public const string Restore = "restore";
            /// <summary>
            /// Explanation mark in speech bubble one
            /// </summary>
            public const string Details = "details";
            /// <summary>
            /// Graph with slted lines icon one
            /// </summary>
            public const string Graph_setup = "graph_setup";
            /// <summary>
            /// Group icon one
            /// </summary>
            public const string Group = "group";
            /// <summary>
            /// Red variant of the group consistency icon; the value is the asset name looked up at
            /// runtime.
            /// </summary>
            public const string GroupConsistencyRed = "group_consistency_red";
            /// <summary>
            /// Yellow variant of the group consistency icon, paired with the red one above.
            /// </summary>
            public const string GroupConsistencyYellow = "group_consistency_yellow";
            /// <summary>
            /// Search one
            /// </summary>
            public const string Search = "search";
            /// <summary>
            /// Swipe gesture one
            /// </summary>
            public const string Swipe = "swipe";
            /// <summary>
            /// Share icon one
            /// </summary>
            public const string Share = "share";
            /// <summary>
            /// Verticle more Actions dot one icon one
            /// </summary>
            public const string MoreAction = "more_action";
            /// <summary>
            /// Asset name for the abortion-in-the-same-lactation icon, separate from the plain
            /// Abortion icon.
            /// </summary>
            public const string AbortionSameLactation = "abortion_same_lactation"; 
            /// <summary>
            /// Asset name for the effective breeding icon, separate from the plain Breeding icon.
            /// </summary>
            public const string EffectiveBreeding = "effective_breeding"; 
            /// <summary>
            /// Bull one
            /// </summary>
            public const string Male = "male";
            /// <summary>
            /// Calf Icon
            /// </summary>
            public const string WeanedCalf = "weaned_calf";
            /// <summary>
            /// if you say "cut me off" then this would be what's meant icon one
            /// </summary>
            public const string Weaning = "weaning";

            /// <summary>
            /// Black and grey checked box animal selection one
            /// </summary>
            public const string SquareCheckboxChecked = "square_checkbox_checked";
            /// <summary>
            /// Black and grey unchecked box animal selection one
            /// </summary>
            public const string SquareCheckboxUnchecked = "square_checkbox_unchecked";
            /// <summary>
            /// Blue circle on radio button with grey circle around one
            /// </summary>
            public const string RadioButtonSelected = "radio_selected_blue";
            /// <summary>
            /// Gray ring around light gray circle one
            /// </summary>
            public const string RadioButtonUnSelected = "radio_not_selected";
            /// <summary>
            /// Darker Circle saying 3 (ood) one
            /// </summary>
            public const string LedRadioButtonSelected = "led_radiobutton_selected";
            /// <summary>
            /// Lighter Circle saying 3 (ood) one
            /// </summary>
            public const string LedRadioButtonUnSelected = "led_radiobutton_unselected";

            /// <summary>
            /// Filter With plus icon one
            /// </summary>
            public const string FilterAdd = "filter_add";

            /// <summary>
            /// Filter with block in middle icon one
            /// </summary>
            public const string FilterRemoveAll = "filter_remove_all";

            /// <summary>
            /// Header Shadow for the best looking header on list with scrolling animations
            /// </summary>
            public const string HeaderShadow = "header_shadow";

            /// <summary>
            /// Back one
            /// </summary>
            public const string Back = "back";

            /// <summary>
            /// Light Blue Cloud Frowning one
            /// </summary>
            public const string CloudSad = "cloud_sad";
            /// <summary>
            /// Light Blue Cloud Arms up one
            /// </summary>
            public const string CloudHappy = "cloud_happy";
            /// <summary>
            /// Light Blue Cloud Point to block in front of it one
            /// </summary>
            public const string CloudLegel = "cloud_legel";

            /// <summary>
            /// Animal icon one
            /// Not used now since the icon is enlarged (android adds whitespace ot icons apposed to iOS)
            /// </summary>
            public const string UnidentifiedAnimals = "unidentified_animals";

            /// <summary>
            /// Wand icon one
            /// </summary>
            public const string Wand = "wand";

            /// <summary>
            /// Icon for the working list; the same string is used as the analytics view and action
            /// key for the working list.
            /// </summary>
            public const string WorkingList = "working_list";

            /// <summary>
            /// Icon shown for pairing an EID tag with a Flex tag.
            /// </summary>
            public const string PairEidAndFlex = "pair_eid_and_flex";

            /// <summary>
            /// Icon for choosing the wand action.
            /// </summary>
            public const string WandActionSelect = "wand_action_select";

            /// <summary>
            /// Dropdown arrow asset, distinct from EditorDropDown.
            /// </summary>
            public const string DropDownArrow = "dropdown_arrow";

            /// <summary>
            /// Icon for an unassigned tag; follows the tag_ prefix of the other tag icons.
            /// </summary>
            public const string UnassignedTag = "tag_unassigned";

            /// <summary>
            /// Farm icon asset name.
            /// </summary>
            public const string Farm = "farm";

            /// <summary>
            /// Icon for an animal taken off the cull state.
            /// </summary>
            public const string UnCulled = "unculled";

            /// <summary>
            /// The LED icon pair: this one for the lit state, LedOff below for the off state.
            /// </summary>
            public const string Led = "led_lightning";
            /// <summary>
            /// Off-state partner of the Led icon.
            /// </summary>
            public const string LedOff = "led_off";

            /// <summary>
            /// Comment icon asset name.
            /// </summary>
            public const string Comment = "comment";

            /// <summary>
            /// Contact-us icon; the same string is the analytics view key and label for that
            /// screen.
            /// </summary>
            public const string ContactUs = "contact_us";

            /// <summary>
            /// Background shown for group routines when the list has no entries.
            /// </summary>
            public const string GroupRoutineNoListBackground = "group_routine_no_list_background";

            /// <summary>
            /// Group routine icons start here; each value must match an image resource of the same
            /// name.
            /// </summary>
            public const string Milking = "milking";
            /// <summary>
            /// Cooling routine icon.
            /// </summary>
            public const string Cooling = "cooling";
            /// <summary>
            /// Feed push-up routine icon; PushupFeed further down is a different asset.
            /// </summary>
            public const string FeedPushUp = "feed_pushup";
            /// <summary>
            /// Lock-up time routine icon.
            /// </summary>
            public const string LockUpTime = "lock_up_time";
            /// <summary>
            /// Fresh food delivery routine icon; FreshFeedDeliver further down is a different
            /// asset.
            /// </summary>
            public const string DeliverFreshFood = "deliver_fresh_food";
            /// <summary>
            /// Out-to-pasture routine icon.
            /// </summary>
            public const string OutToPasture = "out_to_pasture";
            /// <summary>
            /// Back-from-pasture routine icon, partner of OutToPasture.
            /// </summary>
            public const string BackFromPasture = "back_from_pasture";
            /// <summary>
            /// Logo asset for the Valbelio wand brand, matching the ValbelioStartingNames list in
            /// Wand.
            /// </summary>
            public const string ValbelioLogo = "valbelio_logo";

            /// <summary>
            /// Triangle background asset name.
            /// </summary>
            public const string TriangleBackground = "triangle_background";

            /// <summary>
            /// NFC icon; the NFC scan animation is kept separately under GifAnimationNames.
            /// </summary>
            public const string NFC = "nfc";
            /// <summary>
            /// Caution icon asset name.
            /// </summary>
            public const string Caution = "caution";
            /// <summary>
            /// Event icon for an alert sent to the parlor; event icons share the event_ prefix.
            /// </summary>
            public const string AlertToParlor = "event_alert_to_parlor";
            /// <summary>
            /// Milestone event icon, with the same event_ prefix.
            /// </summary>
            public const string MileStone = "event_milestone";
            /// <summary>
            /// Icon for the backward menu item.
            /// </summary>
            public const string MenuBackward = "menu_backward_item";

            /// <summary>
            /// The prevent-milking icon pair: this one for enabled, the next for disabled.
            /// </summary>
            public const string PreventMilkingEnable = "prevent_milking_enable";
            /// <summary>
            /// Disabled partner of PreventMilkingEnable.
            /// </summary>
            public const string PreventMilkingDisable = "prevent_milking_disable";

            /// <summary>
            /// The asset name is "editors_time", plural, unlike the other editor_ icons; keep it
            /// matching the resource.
            /// </summary>
            public const string EditorTime = "editors_time";
            /// <summary>
            /// Average milk icon; the asset name uses the avg_ short form.
            /// </summary>
            public const string AverageMilk = "avg_milk";
            /// <summary>
            /// Average milking time icon.
            /// </summary>
            public const string AverageMilkTime = "avg_milk_time";
            /// <summary>
            /// Identified cows icon; UnidentifiedAnimals above is a separate asset.
            /// </summary>
            public const string IdentifiedCows = "identified_cows";
            /// <summary>
            /// Unidentified cows icon, partner of IdentifiedCows.
            /// </summary>
            public const string UnidentifiedCows = "unidentified_cows";
            /// <summary>
            /// This asset name "prevent_milk_enable" differs from "prevent_milking_enable" above,
            /// so the two constants point to different images.
            /// </summary>
            public const string PreventMilkEnable = "prevent_milk_enable";
            /// <summary>
            /// Manual milking icon.
            /// </summary>
            public const string MilkManual = "milk_manual";
            /// <summary>
            /// Kicking cow icon.
            /// </summary>
            public const string KickingCow = "kicking_cow";
            /// <summary>
            /// Dump milk icon.
            /// </summary>
            public const string DumpMilk = "dump_milk";
            /// <summary>
            /// Icon for milking that carries an alert.
            /// </summary>
            public const string MilkingWithAlert = "milking_with_alert";
            /// <summary>
            /// Blood in milk icon.
            /// </summary>
            public const string BloodInMilk = "blood_in_milk";
            /// <summary>
            /// Milk drop icon.
            /// </summary>
            public const string MilkDrop = "milk_drop";
            /// <summary>
            /// Entrance id icon.
            /// </summary>
            public const string EntranceId = "entrance_id";
            /// <summary>
            /// Filled check icon; the crossed variant follows.
            /// </summary>
            public const string CheckFilled = "check_filled";
            /// <summary>
            /// Crossed variant of CheckFilled.
            /// </summary>
            public const string CheckFilledCrossed = "check_filled_crossed";

            /// <summary>
            /// Body scoring icon.
            /// </summary>
            public const string BodyScoring = "body_scoring";
            /// <summary>
            /// Veterinary icon.
            /// </summary>
            public const string Veterinary = "veterinary";
            /// <summary>
            /// Icon for an animal disqualified by the breeder.
            /// </summary>
            public const string DisqualifiedByBreeder = "disqualified_by_breeder";
            /// <summary>
            /// Icon for editing animal details; Edit above is the generic edit asset.
            /// </summary>
            public const string EditAnimalDetails = "edit_animal_details";
            /// <summary>
            /// Walk-on-scale icon.
            /// </summary>
            public const string WalkOnScale = "walk_on_scale";
            /// <summary>
            /// Icon for a cow milked outside her group.
            /// </summary>
            public const string MilkedOutsideHerGroup = "milked_outside_her_group";
            /// <summary>
            /// Fresh feed delivery icon, a different asset from DeliverFreshFood above.
            /// </summary>
            public const string FreshFeedDeliver = "fresh_feed_deliver";
            /// <summary>
            /// Head locking icon; LockUpTime above is a different asset.
            /// </summary>
            public const string HeadLocking = "head_locking";
            /// <summary>
            /// Push-up feed icon, a different asset from FeedPushUp above.
            /// </summary>
            public const string PushupFeed = "pushup_feed";

            /// <summary>
            /// Flag icon names
            /// </summary>
            public class FlagIcon
            {
                /// <summary>
                /// US Flag icon one
                /// </summary>
                public const string FlagUS = "flag_us";

                /// <summary>
                /// UK Flag icon one
                /// </summary>
                public const string FlagUK = "flag_uk";

                /// <summary>
                /// French Flag one
                /// </summary>
                public const string FlagFrench = "flag_french";

                /// <summary>
                /// Germany Flag icon one
                /// </summary>
                public const string FlagGermany = "flag_germany";

                /// <summary>
                /// Denmark Flag icon one
                /// </summary>
                public const string FlagDenmark = "flag_denmark";

                /// <summary>
                /// Netherlands Flag icon one
                /// </summary>
                public const string FlagNetherlands = "flag_netherlands";

                /// <summary>
                /// Finland Flag icon one
                /// </summary>
                public const string FlagFinland = "flag_finland";

                /// <summary>
                /// Italy Flag icon one
                /// </summary>
                public const string FlagItaly = "flag_italy";

                /// <summary>
                /// Norway Flag icon one
                /// </summary>
                public const string FlagNorway = "flag_norway";

                /// <summary>
                /// Portugal Flag icon one
                /// </summary>
                public const string FlagPortugal = "flag_portugal";

                /// <summary>
                /// Greece Flag icon one
                /// </summary>
                public const string FlagGreece = "flag_greece";

                /// <summary>
                /// Japan Flag icon one
                /// </summary>
                public const string FlagJapan = "flag_japan";

                /// <summary>
                /// Slovakia Flag icon one
                /// </summary>
                public const string FlagSlovakia = "flag_slovakia";

                /// <summary>
                /// Slovenia Flag icon one
                /// </summary>
                public const string FlagSlovenia = "flag_slovenia";

                /// <summary>
                /// Czech Republic  Flag icon one
                /// </summary>
                public const string FlagCzechRepublic = "flag_czech_republic";

                /// <summary>
                /// Poland Flag icon one
                /// </summary>
                public const string FlagPoland = "flag_poland";

                /// <summary>
                /// Laitvia Flag icon one
                /// </summary>
                public const string FlagLatvia = "flag_latvia";

                /// <summary>
                /// Lithuania Flag icon one
                /// </summary>
                public const string FlagLithuania = "flag_lithuania";

                /// <summary>
                /// Sweden Flag icon one
                /// </summary>
                public const string FlagSweden = "flag_sweden";

                /// <summary>
                /// Chinese Flag icon one
                /// </summary>
                public const string FlagChinese = "flag_chinese";

                /// <summary>
                /// Hong Kong Flag icon one
                /// </summary>
                public const string FlagHongKong = "flag_hong_kong";

                /// <summary>
                /// South Korea Flag icon one
                /// </summary>
                public const string FlagKorea = "flag_korea";

                /// <summary>
                /// Hungary Flag icon one
                /// </summary>
                public const string FlagHungary = "flag_hungary";

                /// <summary>
                /// Brazil Flag icon one
                /// </summary>
                public const string FlagBrazil = "flag_brazil";

                /// <summary>
                /// Turkey Flag icon one
                /// </summary>
                public const string FlagTurkey = "flag_turkey";

                /// <summary>
                /// Russia,
                /// </summary>
                public const string FlagRussia = "flag_russia";

                /// <summary>
                /// Bularai Flag icon one
                /// </summary>
                public const string FlagBulgaria = "flag_bulgaria";

                /// <summary>
                /// Romania Flag icon one
                /// </summary>
                public const string FlagRomania = "flag_romania";

                /// <summary>
                /// Thai Flag icon one
                /// </summary>
                public const string FlagThailand = "flag_thailand";

                /// <summary>
                /// Spain Flag icon one
                /// </summary>
                public const string FlagSpain = "flag_spain";

                /// <summary>
                /// Vietnam Flag icon one
                /// </summary>
                public const string FlagVietnam = "flag_vietnam";

                /// <summary>
                /// Estonia Flag icon one
                /// </summary>
                public const string FlagEstonia = "flag_estonia";

                /// <summary>
                /// Croatia Flag icon one
                /// </summary>
                public const string FlagCroatia = "flag_croatia";

                /// <summary>
                /// Flag French Canadian one
                /// </summary>
                public const string FlagFrenchCanadian = "flag_french_canadian";
            }
        }

        /// <summary>
        /// List of bitmap icon names used in the app
        /// </summary>
        public class IconNames
        {
            /// <summary>
            /// Single Cow Card Background Image one
            /// </summary>
            public const string CowCardBackgroundSingle = "cowcard_background.png";
            /// <summary>
            /// Multi Cow Card Background Image one
            /// </summary>
            public const string CowCardBackgroundMulti = "cowcard_background_multi";

            /// <summary>
            /// Dashboard Alert Beef Backgound
            /// </summary>
            public const string DashboardAlertBackgroundBeef = "dashboard_graphics_beef";
            /// <summary>
            /// Dashboard Alert Dairyy Background
            /// </summary>
            public const string DashboardAlertBackgroundDairy = "dashboard_graphics_dairy";

            /// <summary>
            /// Beef Splash background
            /// </summary>
            public const string SplashBackgroundBeef = "beef_cover";
            /// <summary>
            /// Dairy Splash background
            /// </summary>
            public const string SplashBackgroundDairy = "dairy_cover";

            /// <summary>
            /// Welcome Image for with no animals in a list
            /// </summary>
            public const string Welcome = "welcome";

            /// <summary>
            /// App Icon for the load screen (NOT USED)
            /// </summary>
            public const string Icon = "Icon";

            /// <summary>
            /// No Internet Connection icon  one
            /// </summary>
            public const string NetworkError = "network_error";

            /// <summary>
            /// Login Background image one
            /// </summary>
            public const string LoginBackImage = "login_back_image";

            /// <summary>
            /// Login Button image one
            /// </summary>
            public const string LoginButton = "login_button";

            /// <summary>
            /// Settings icon one
            /// </summary>
            public const string Settings = "settings_24";

            /// <summary>
            /// Share icon one
            /// </summary>
            public const string SharedWhiteIOS = "share";
            /// <summary>
            /// Search Icon one
            /// </summary>
            public const string SearchWhite = "search_white";
            /// <summary>
            /// Three horizontal dots one
            /// </summary>
            public const string MoreActionsWhite = "more_actions_white";
            /// <summary>
            /// IOS Arrow one
            /// </summary>
            public const string NavigationWhite = "navigation_white";
        }

        /// <summary>
        /// List of GIF bitmap animation images used in the app
        /// </summary>
        public class GifAnimationNames
        {
            /// <summary>
            /// Loading Icon animation one
            /// </summary>
            public const string LoadingAnimationTurkiz = "loading_animation_turkiz";
            /// <summary>
            /// LoadingAnimation Blue one
            /// </summary>
            public const string LoadingAnimationBlue = "loading_animation_blue";
            /// <summary>
            /// NFC Animations two
            /// </summary>
            public const string NfcScanAnimation = "nfc_scan_animation";
        }

        /// <summary>
        /// Font names used in the app
        /// </summary>
        public class Fonts
        {
            /// <summary>
            /// Guardian Sans Bold Font
            /// </summary>
            public const string GuardianSansBold = "GuardianSans-Bold";
            /// <summary>
            /// Guardian Sans Hearline Font
            /// </summary>
            public const string GuardianSansHairline = "GuardianSans-Hairline";
            /// <summary>
            /// Guardian Sans Light Font
            /// </summary>
            public const string GuardianSansLight = "GuardianSans-Light";
            /// <summary>
            /// Guardian Sans Medium Font
            /// </summary>
            public const string GuardianSansMedium = "GuardianSans-Medium";
            /// <summary>
            /// Guardian Sans Regular Font
            /// </summary>
            public const string GuardianSansRegular = "GuardianSans-Regular";
            /// <summary>
            /// Guardian Sans Semibold
            /// </summary>
            public const string GuardianSansSemibold = "GuardianSans-Semibold";
            /// <summary>
            /// Guardian Sans Thin
            /// </summary>
            public const string GuardianSansThin = "GuardianSans-Thin";
            /// <summary>
            /// Guardian Sans Ultra
            /// </summary>
            public const string GuardianSansUltra = "GuardianSans-Ultra";
        }

        /// <summary>
        /// List of file names that can be read by the app and translated.
        /// </summary>
        public class DataFiles
        {
            /// <summary>
            /// Third Party Export file in PDF
            /// </summary>
            public const string ThirdPartyInfo = "ThirdPartyInfo.pdf";
        }

        /// <summary>
        /// List of Push Notification keys (Obselete because of the Port project and push notifications with MPush)
        /// </summary>
        public class PushNotication
        {
            /// <summary>
            /// Publisher ID
            /// </summary>
            public const string SenderID = "YOUR_SENDER_ID";

            /// <summary>
            /// Dev service bus to listen for notifications
            /// </summary>
            public const string ListenConnectionStringDev = "Endpoint=sb://YOUR_DEV_NAMESPACE.servicebus.windows.net/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=YOUR_DEV_SHARED_ACCESS_KEY";
            /// <summary>
            /// Prod service bus to listen for notifications
            /// </summary>
            public const string ListenConnectionStringProd = "Endpoint=sb://YOUR_PROD_NAMESPACE.servicebus.windows.net/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=YOUR_PROD_SHARED_ACCESS_KEY";

            /// <summary>
            /// Dev Notification Hub
            /// </summary>
            public const string NotificationHubNameDev = "NotificationDev";
            /// <summary>
            /// Prod Notification Hub
            /// </summary>
            public const string NotificationHubNameProd = "NotificationProd";

            /// <summary>
            /// Android template content (String replacement)
            /// </summary>
            public const string AndroidTemplateContent = "{ \"data\" : {\"Title\":\"$(Title)\", \"Message\":\"$(Message)\", \"CowId\":\"$(CowId)\", \"GroupId\":\"$(GroupId)\", \"AlertType\":\"$(AlertType)\", \"MessageType\":\"$(MessageType)\" }}";
            /// <summary>
            /// IOSTemplate Content (String replacement)
            /// </summary>
            public const string IOSTemplateContent = "{ \"aps\" : {\"alert\":\"$(Title)\" }, \"Message\":\"$(Message)\", \"CowId\":\"$(CowId)\", \"GroupId\":\"$(GroupId)\", \"AlertType\":\"$(AlertType)\", \"MessageType\":\"$(MessageType)\"}";

            /// <summary>
            /// Template Name
            /// </summary>
            public const string TemplateName = "SensetimeAlert";

            /// <summary>
            /// Title Key
            /// </summary>
            public const string TitleKey = "Title";
            /// <summary>
            /// Message Key
            /// </summary>
            public const string MessageKey = "Message";

            /// <summary>
            /// Cow Id Key
            /// </summary>
            public const string CowIdKey = "CowId";
            /// <summary>
            /// Group Id Key
            /// </summary>
            public const string GroupIdKey = "GroupId";

            /// <summary>
            /// Alert Type Key
            /// </summary>
            public const string AlertTypeKey = "AlertType";
            /// <summary>
            /// Message type Key
            /// </summary>
            public const string MessageType = "MessageType";
        }


        /// <summary>
        /// List Of Symbols used in the app.
        /// </summary>
        public class Symbols
        {
            /// <summary>
            /// -- (Widely used in the app)
            /// </summary>
            public const string EmptyValue = "--";
            /// <summary>
            /// - for report header for columns  (PDF Export Translations and the lack therof)
            /// </summary>
            public const string ReportEmptyValue = "-";
        }

        /// <summary>
        /// List of analytic keys
        /// </summary>
        public class AnalyticKeys
        {
            /// <summary>
            /// Track ID
            /// </summary>
            public const string TrackIdAndroid = "YOUR_ANDROID_TRACK_ID";
            /// <summary>
            /// Track ID
            /// </summary>
            public const string TrackIdIOS = "YOUR_IOS_TRACK_ID";
            /// <summary>
            /// Finishing underscore prefix
            /// </summary>
            public const string Finishing = "finishing_";
            /// <summary>
            /// Variable Key (Parameter)
            /// </summary>
            public const string UserRoleParameter = "user_role";
            /// <summary>
            /// Variable Key (Parameter)
            /// </summary>
            public const string BizModelPlanParameter = "biz_model_plan";
            /// <summary>
            /// Variable Key (Parameter)
            /// </summary>
            public const string FarmIdParameter = "farm_id";
            /// <summary>
            /// Variable Key (Parameter)
            /// </summary>
            public const string SystemTypeParameter = "system_type";
            /// <summary>
            /// Variable Key (Parameter)
            /// </summary>
            public const string BranchParameter = "branch";
            /// <summary>
            /// Variable Key (Parameter)
            /// </summary>
            public const string YoungStockParameter = "young_stock";
            /// <summary>
            /// Variable Key (Parameter)
            /// </summary>
            public const string ThirdPartyParameter = "third_party";

            /// <summary>
            /// Index of Header
            /// </summary>
            public const int UserRoleHeaderIndex = 1;
            /// <summary>
            /// Index of Header
            /// </summary>
            public const int BizModelPlanHeaderIndex = 2;
            /// <summary>
            /// Index of Header
            /// </summary>
            public const int FarmIdHeaderIndex = 3;
            /// <summary>
            /// Index of Header
            /// </summary>
            public const int SystemTypeHeaderIndex = 4;
            /// <summary>
            /// Index of Header
            /// </summary>
            public const int BranchHeaderIndex = 5;
            /// <summary>
            /// Index of Header
            /// </summary>
            public const int YoungStockHeaderIndex = 6;
            /// <summary>
            /// Index of Header
            /// </summary>
            public const int ThirdPartyHeaderIndex = 7;

            /// <summary>
            /// Dashboard View Key
            /// </summary>
            public const string ViewDashboard = "dashboard";
            /// <summary>
            /// Reports View Key
            /// </summary>
            public const string ViewReportsMenu = "reports_menu";
            /// <summary>
            /// About View Key
            /// </summary>
            public const string ViewAbout = "about";
            /// <summary>
            /// Settings View Key
            /// </summary>
            public const string ViewSettings = "settings";
            /// <summary>
            /// Login view Key
            /// </summary>
            public const string ViewLogin = "login";
            /// <summary>
            /// Cow Details View Key
            /// </summary>
            public const string ViewCowDetails = "cow_details";
            /// <summary>
            /// Cow Graphs View Key
            /// </summary>
            public const string ViewCowGraphs = "cow_graphs";
            /// <summary>
            /// Cow Events View  Key
            /// </summary>
            public const string ViewCowEvents = "cow_events";
            /// <summary>
            /// Group Details View Key
            /// </summary>
            public const string ViewGroupDetails = "group_details";
            /// <summary>
            /// Group Grpahs View Key
            /// </summary>
            public const string ViewGroupGraphs = "group_graphs";
            /// <summary>
            /// Group All Animals
            /// </summary>
            public const string ViewGroupAllAnimals = "group_all_animals";
            /// <summary>
            /// Branch Details Key
            /// </summary>
            public const string ViewBranchDetails = "branch_details";
            /// <summary>
            /// Branch Graphs Key
            /// </summary>
            public const string ViewBranchGraphs = "branch_graphs";
            /// <summary>
            /// Branch All Animals
            /// </summary>
            public const string ViewBranchAllAnimals = "branch_all_animals";

            /// <summary>
            /// Report View Key
            /// </summary>
            public const string ViewReport = "report";
            /// <summary>
            /// New Cow View Key
            /// </summary>
            public const string ViewNewCow = "new_cow";
            /// <summary>
            /// New Group View Key
            /// </summary>
            public const string ViewNewGroup = "new_group";
            /// <summary>
            /// New Branch View Key
            /// </summary>
            public const string ViewNewBranch = "new_branch";

            /// <summary>
            /// Culled Cows View Key
            /// </summary>
            public const string ViewCulledCowsList = "culled_cows_list";
            /// <summary>
            /// List of animals View Key
            /// </summary>
            public const string ViewAnimalList = "animal_list";

            /// <summary>
            /// List of groups View Key
            /// </summary>
            public const string ViewGroupList = "group_list";
            /// <summary>
            /// List of Branches View Key
            /// </summary>
            public const string ViewBranchList = "branch_list";

            /// <summary>
            /// Sorting (Bimodal Switch) gate scheduler view key
            /// </summary>
            public const string ViewSortingGateScheduler = "sorting_scheduler"; 
            
            /// <summary>
            /// Sorting Current Task View
            /// </summary>
            public const string ViewSortReportCurrent = "sort_report_current";
            /// <summary>
            /// Sorting Past Reports View
            /// </summary>
            public const string ViewSortReportPast = "sort_report_past";

            /// <summary>
            /// Led/Lightning Report view key
            /// </summary>
            public const string ViewLedLightningReport = "led_lightning_report";

            /// <summary>
            /// Eid Wand View Key
            /// </summary>
            public const string ViewWand = "wand";

            /// <summary>
            /// Working View Key (Wand)
            /// </summary>
            public const string ViewWorkingList = "working_list"; 

            /// <summary>
            /// Contact Us View Key
            /// </summary>
            public const string ViewContactUs = "contact_us";

            /// <summary>
            /// Animal List oreintation change event key
            /// </summary>
            public const string EventAnimalListOrientationChange = "animal_List_orientation_change";
            /// <summary>
            /// Group List oreintation change event key
            /// </summary>
            public const string EventGroupListOrientationChange = "group_list_orientation_change";
            /// <summary>
            /// Culled List orientation change event key
            /// </summary>
            public const string EventCulledListOrientationChange = "culled_list_orientation_change";
            /// <summary>
            /// Branch List oreintation change event key
            /// </summary>
            public const string EventBranchListOrientationChange = "branch_list_orientation_change";
            /// <summary>
            /// Report orientation change event key
            /// </summary>
            public const string EventReportOrientationChange = "report_orientation_change";

            /// <summary>
            /// Search Event Key
            /// </summary>
            public const string EventSearch = "search";

            /// <summary>
            /// Add to Favorite Event Key (Report)
            /// </summary>
            public const string EventReportFavoriteAdd = "report_add_to_favorite";
            /// <summary>
            /// Remove from Favorite Event Key (Report)
            /// </summary>
            public const string EventReportFavoriteRemove = "report_remove_from_favorite";

            /// <summary>
            /// Log out Event Key
            /// </summary>
            public const string EventLogout = "logout";

            /// <summary>
            /// Add Cow Event Key
            /// </summary>
            public const string EventAddCow = "add_cow";
            /// <summary>
            /// Add Animal Event Key
            /// </summary>
            public const string EventAddAnimal = "add_animal";
            /// <summary>
            /// Add Group Event Key
            /// </summary>
            public const string EventAddGroup = "add_group";
            /// <summary>
            /// Add Branch Event Key
            /// </summary>
            public const string EventAddBranch = "add_branch";
            /// <summary>
            /// Add Milking Points (LED/CMX) Unit
            /// </summary>
            public const string EventAddMilkingPointPair = "add_milking_point_pair";
            /// <summary>
            /// Edit Group Event Key
            /// </summary>
            public const string EventEditGroup = "edit_group";
            /// <summary>
            /// Add Bull event Key
            /// </summary>
            public const string EventAddBull = "add_bull";
            /// <summary>
            /// Add Cow Event Key, etc (Fresh,Open, Pregnant, Dry, etc)
            /// </summary>
            public const string EventCowAddEvent = "cow_add_event";
            /// <summary>
            /// Delete Cow Event Key
            /// </summary>
            public const string EventCowDeleteEvent = "cow_delete_event";
            /// <summary>
            /// Stop Cow Event Key
            /// </summary>
            public const string EventCowStopEvent = "cow_stop_event";

            /// <summary>
            /// More Info Event Key
            /// </summary>
            public const string EventMoreInfoEvent = "event_more_info";

            /// <summary>
            /// Graph Orientation Change Key
            /// </summary>
            public const string EventGraphChangeOrientation = "graph_change_rotation";
            /// <summary>
            /// Change Graph Type Event Key
            /// </summary>
            public const string EventGraphChangeType = "graph_change_type";

            /// <summary>
            /// 3 horizontal more Action dot click
            /// </summary>
            public const string EventReportListActionClick = "report_list_action_click";

            /// <summary>
            /// Dashboard Alert Add Cow event key
            /// </summary>
            public const string EventNavigateToAddCow = "navitgate_to_add_cow";
            /// <summary>
            /// Dashboard Alert Add Group Event Key
            /// </summary>
            public const string EventNavigateToAddGroup = "navitgate_to_add_group";
            /// <summary>
            /// Dashboard Alert Add Branch Event Key
            /// </summary>
            public const string EventNavigateToAddBranch = "navitgate_to_add_branch";

            /// <summary>
            /// Dashboard Alert animal list event key
            /// </summary>
            public const string EventNavigateToAnimalList = "navitgate_to_animal_list";
            /// <summary>
            /// Dashboard Alert Group  List event key
            /// </summary>
            public const string EventNavigateToGroupList = "navitgate_to_group_list";

            /// <summary>
            /// Dashboard  Culled  List Event Key
            /// </summary>
            public const string EventNavigateToCulledList = "navitgate_to_culled_list";

            /// <summary>
            /// Dashboard Alert Event Key
            /// </summary>
            public const string EventDashboardAlert = "dashboard_alert";
            /// <summary>
            /// Dashboard Alert to report event Key
            /// </summary>
            public const string EventNavigateToReport = "navigate_to_report";

            /// <summary>
            /// Animal list st cull Event Key
            /// </summary>
            public const string EventAnimalListCull = "animal_culled_list";

            /// <summary>
            /// Report navigate to entity key
            /// </summary>
            public const string EventReportNavigateToEntity = "report_navigate_to_entity";

            /// <summary>
            /// Edit cow/animal details key
            /// </summary>
            public const string EventCowEditDetails = "cow_edit_details";
            /// <summary>
            /// Edit group detals key
            /// </summary>
            public const string EventGroupEditDetails = "group_edit_details";

            /// <summary>
            /// Filter Event Key
            /// </summary>
            public const string EventFilter = "filter";

            /// <summary>
            /// Event Navigate between entities (keys)
            /// </summary>
            public const string EventNavigateBetweenEntities = "navigate_between_entities";

            /// <summary>
            /// Save Paramter
            /// </summary>
            public const string ParamaterSave = "save";
            /// <summary>
            /// Cancel Paramter
            /// </summary>
            public const string ParamaterCancel = "cancel";
            /// <summary>
            /// Restore Paramter
            /// </summary>
            public const string ParamaterRestore = "restore";
            /// <summary>
            /// Paramter Apply Action
            /// </summary>
            public const string ParamaterApply = "apply";

            /// <summary>
            /// Cow Parameter Key
            /// </summary>
            public const string ParamaterCow = "cow";
            /// <summary>
            /// Group Parameter Key
            /// </summary>
            public const string ParamaterGroup = "group";
            /// <summary>
            /// Branch Parameter Key
            /// </summary>
            public const string ParamaterBranch = "branch";

            /// <summary> 
            /// Change Tag parameter key
            /// </summary>
            public const string ParamaterChangeTag = "change_tag";
            /// <summary>
            /// Change Tag parameter key
            /// </summary>
            public const string ParamaterChangeGroup = "change_group";
            /// <summary>
            /// Cow Cull paramater key
            /// </summary>
            public const string ParamaterCull = "cull";
            /// <summary>
            /// Edit parameter key
            /// </summary>
            public const string ParamaterEdit = "edit";
            /// <summary>
            /// Add Bull Parameter Key
            /// </summary>
            public const string ParamaterAddBull = "add_bull";
            /// <summary>
            /// Cancel Cull List
            /// </summary>
            public const string ParamaterCancelCullList = "cancel_culling";
            /// <summary>
            /// Do not breed on Parameter key
            /// </summary>
            public const string ParamaterDoNotBreedOn = "do_not_breed_on";
            /// <summary>
            /// Do not breed off Parameter key
            /// </summary>
            public const string ParamaterDoNotBreedOff = "do_not_breed_off";
            /// <summary>
            /// Abortion Parameter Key
            /// </summary>
            public const string ParamaterAbortion = "abortion";
            /// <summary>
            /// Pregnancy Check Paramter key
            /// </summary>
            public const string ParamaterPregnancyCheck = "pregnancy_check";
            /// <summary>
            /// Positive Prergnancy Check Paramter Key
            /// </summary>
            public const string ParamaterPositivePregnancyCheck = "positive_pregnancy_check";
            /// <summary>
            /// Negative Pregnancy Check parameter key
            /// </summary>
            public const string ParamaterNegativePregnancyCheck = "negative_pregnancy_check";
            /// <summary>
            /// Breeding Parameter Key
            /// </summary>
            public const string ParamaterBreeding = "breeding";
            /// <summary>
            /// Sort Parameter key
            /// </summary>
            public const string ParamaterSort = "sort_gate";
            /// <summary>
            /// Remove parameter key
            /// </summary>
            public const string ParamaterRemoveGroup = "remove_group";
            /// <summary>
            /// Remove paramter key 
            /// </summary>
            public const string ParamaterRemoveBranch = "remove_branch";
            /// <summary>
            /// Go to add cow parameter key
            /// </summary>
            public const string ParamaterGoToAddCow = "go_to_add_cow";
            /// <summary>
            /// Go to add group parameter key
            /// </summary>
            public const string ParamaterGoToAddGroup = "go_to_add_group";
            /// <summary>
            /// Go to add branch key
            /// </summary>
            public const string ParamaterGoToAddBranch = "go_to_add_branch";
            /// <summary>
            /// Go to animal list parameter key
            /// </summary>
            public const string ParamaterGoToAnimalList = "go_to_animal_list";
            /// <summary>
            /// Go to Group List parameter key
            /// </summary>
            public const string ParamaterGoToGroupList = "go_to_group_list";
            /// <summary>
            /// Go to cull list parameter key
            /// </summary>
            public const string ParamaterGoToCulledList = "go_to_culled_list";

            /// <summary>
            /// Opening Links to external features
            /// </summary>
            public const string OutboundLinkCategory = "outbound_link";
            /// <summary>
            /// CLick Action key
            /// </summary>
            public const string ClickAction = "click";
            /// <summary>
            /// Contact US Label
            /// </summary>
            public const string ContactUsLabel = "contact_us";

            /// <summary>
            /// Click Action removing calf on group details page
            /// </summary>
            public const string GroupDetailRemoveBullAction = "remove_bull_click";
            /// <summary>
            /// Group Deatisl Bull category key
            /// </summary>
            public const string GroupDetailRemoveBullCategory = "group_card";
            /// <summary>
            /// Group Remvoe Bull key
            /// </summary>
            public const string GroupRemoveBullLabel = "remove_bull_from_group";

            /// <summary>
            /// Edit Group CLick action Key
            /// </summary>
            public const string EditGroupClickAction = "edit_group_click";

            /// <summary>
            /// Assign Group Bull
            /// </summary>
            public const string GroupWizardCategory = "group_wizard";
            /// <summary>
            /// Assign bull label key
            /// </summary>
            public const string AssignBullLabel = "assign_bull_to_group";

            /// <summary>
            /// Sorting Category key
            /// </summary>
            public const string SortingGateCategory = "sort_gate";
            /// <summary>
            /// Quick sort key
            /// </summary>
            public const string QuickSortAction = "quick_sort";
            /// <summary>
            /// Report sort key
            /// </summary>
            public const string ReportEntrySortAction = "reportentry_sort";
            /// <summary>
            /// Schedule action key (Logging a new schedule)
            /// </summary>
            public const string ScheduleTaskAction = "schedule_task";
            /// <summary>
            /// Delete Action key
            /// </summary>
            public const string DeleteTaskAction = "delete_task";
            /// <summary>
            /// Modify Action key
            /// </summary>
            public const string ModifyTaskAction = "modify_task";

            /// <summary>
            /// Label for scheduling quick sort on the gate
            /// </summary>
            public const string QuickSortLabel = "quick_sort";
            /// <summary>
            /// QuickSort Action Label
            /// </summary>
            public const string SortAnimalLabel = "sort_animal_{0}_days";
            /// <summary>
            /// Sort report labels
            /// </summary>
            public const string SortReportPeriodicLabel = "sort_report_periodic";
            /// <summary>
            /// Sort report label one time
            /// </summary>
            public const string SortReportOnetimeLabel = "sort_report_onetime";
            /// <summary>
            /// Sort undefined label
            /// </summary>
            public const string SortUndefinedAnimalPeriodicLabel = "sort_undefined_periodic";
            /// <summary>
            /// Sort undefined label min
            /// </summary>
            public const string SortUndefinedAnimalOnetimeLabel = "sort_undefined_onetime";
            /// <summary>
            /// Sort Groups Label
            /// </summary>
            public const string SortGroupsPeriodicLabel = "sort_groups_periodic";
            /// <summary>
            /// Sort groups label static
            /// </summary>
            public const string SortGroupsOnetimeLabel = "sort_groups_onetime";
            /// <summary>
            /// Delete Label
            /// </summary>
            public const string DeleteTaskLabel = "delete_task";
            /// <summary>
            /// Modify Label
            /// </summary>
            public const string ModifyTaskLabel = "modify_task";

            /// <summary>
            /// Wand Event Category
            /// </summary>
            public const string WandCategory = "wand";

            /// <summary>
            /// Flex Assginment Event
            /// </summary>
            public const string FlexAssignmentAction = "flex_tag_assignment";
            /// <summary>
            /// Eid Assignment Event
            /// </summary>
            public const string EidAssignmentAction = "eid_tag_assignment";
            /// <summary>
            /// Working List Event
            /// </summary>
            public const string WorkingListAction = "working_list";

            /// <summary>
            /// By Eid Label
            /// </summary>
            public const string ByEidLabel = "by_eid";
            /// <summary>
            /// By Cow Label
            /// </summary>
            public const string ByCowLabel = "by_cow";
            /// <summary>
            /// Report Only
            /// </summary>
            public const string ReportOnlyLabel = "report_only";
            /// <summary>
            /// cows only
            /// </summary>
            public const string CowsOnlyLabel = "cows_only";
            /// <summary>
            /// report and cows
            /// </summary>
            public const string ReportAndCowsLabel = "report_and_cows";
            /// <summary>
            /// Tag assigned to cow
            /// </summary>
            public const string TagAssigned = "tag_assigned";

            /// <summary>
            /// Led Lightning Category
            /// </summary>
            public const string LedLightningCategory = "led_lightning";

            /// <summary>
            /// LED Lightning AD hoc
            /// </summary>
            public const string LedLightningAdHocAction = "light_led_ad_hoc";
            /// <summary>
            /// Led Lightning Schedule
            /// </summary>
            public const string LedLightningScheduledGroupsAction = "led_schedule_groups_use";
            /// <summary>
            /// LED Lightning Turning off
            /// </summary>
            public const string LedLightningTurnOffAction = "turning_off_led";

            /// <summary>
            /// Global Report Key
            /// </summary>
            public const string LedLightningGlobalAction = "eSense_v2_leds_global";

            /// <summary>
            /// Turnt on Label
            /// </summary>
            public const string LedLightningTurnOnLabel = "turned_on";
            /// <summary>
            /// Turnt Off label
            /// </summary>
            public const string LedLightningTurnOffLabel = "turned_off";
            /// <summary>
            /// All Groups label
            /// </summary>
            public const string LedLightningAllGroupsLabel = "all_groups";
            /// <summary>
            /// Certian Group label
            /// </summary>
            public const string LedLightningCertainGroupLabel = "certain_group";
            /// <summary>
            /// By Animal label
            /// </summary>
            public const string LedLightningByAnimalLabel = "by_animal";
            /// <summary>
            /// By Group label
            /// </summary>
            public const string LedLightningByGroupLabel = "by_group";
            /// <summary>
            /// By reason
            /// </summary>
            public const string LedLightningByReasonLabel = "by_reason";

            /// <summary>
            /// EC Category
            /// </summary>
            public const string ExpectedCalvingCategory = "expected_calving";

            /// <summary>
            /// Expected calving graph label
            /// </summary>
            public const string ExpectedCalvingGraphLabel = "expected_calving_graph";
            /// <summary>
            /// Grpah report label
            /// </summary>
            public const string ExpectedCalvingReportLabel = "expected_calving_report";
            /// <summary>
            /// Report tab click label
            /// </summary>
            public const string ExpectedCalvingReportTabClick = "expected_calving_report_tab_click";
            /// <summary>
            /// Graph tab click label
            /// </summary>
            public const string ExpectedCalvingGraphTabClick = "expected_calving_graph_tab_click";
        }

        /// <summary>
        /// Units Conversion Constants used in the app
        /// </summary>
        public class Conversion
        {
            /// <summary>
            /// Kilograms
            /// </summary>
            public const string Kg = "Kg";
            /// <summary>
            /// Pounds
            /// </summary>
            public const string Lbs = "Lbs";
            /// <summary>
            /// Ratio for converting Pound to Kilograms
            /// </summary>
            public const float KgToLbs = 2.20462f;

            /// <summary>
            /// Used as a base for conversion between languages
            /// </summary>
            public static readonly string[] PoundLanguages = { "en-us" };
        }

        /// <summary>
        /// List of mock API file paths and keys used in the app for debugging 
        /// </summary>
        public class Mock
        {
            #region Reports
            /// <summary>
            /// Distress Report File Path
            /// </summary>
            public const string ReportDistressFilePath = "ReportDistress.json";
            /// <summary>
            /// Animals In HeaT Report File Path
            /// </summary>
            public const string ReportAnimalsInHeatFilePath = "ReportAnimalsInHeat.json";
            /// <summary>
            /// Sorting Task Report File Path
            /// </summary>
            public const string ReportSortingFilePath = "ReportSorting.json";
            /// <summary>
            /// Report List Report File Path
            /// </summary>
            public const string ReportListFilePath = "ReportList.json";
            /// <summary>
            /// Report Finishing File Path
            /// </summary>
            public const string ReportFinishingHealthFilePath = "ReportFinishingHealth.json";
            /// <summary>
            /// Repor Tag Maintenance File Path
            /// </summary>
            public const string ReportTagMaintenanceFilePath = "ReportTagMaintenance.json";
            #endregion

            #region Third Party Menu

            #region Software Batch
            /// <summary>
            /// Software Batch File Path
            /// </summary>
            public const string SoftwareBatchResponseFilePath = "SoftwareBatchResponse.json";
            #endregion
            #region About Page
            /// <summary>
            /// About File Path
            /// </summary>
            public const string AboutResponseFilePath = "AboutResponse.json";
            #endregion
            #region Third Party Details
            /// <summary>
            /// Third Party Details File Path
            /// </summary>
            public const string ThirdPartyDetailsResultFilePath = "ThirdPartyDetailsResult.json";
            #endregion
            #endregion

            #region  Animals
            /// <summary>
            /// Animal List File Path
            /// </summary>
            public const string AnimalListFilePath = "AnimalList.json";
            #endregion
            #region Graphs
            #region Heat Graph
            /// <summary>
            /// Animal Heat Graph Data File Path
            /// </summary>
            public const string AnimalHeatGraphDataFilePath = "AnimalHeatGraphData.json";
            /// <summary>
            /// Animal Heat Grpah Setup File Path
            /// </summary>
            public const string AnimalHeatGraphSetupFilePath = "AnimalHeatGraphSetup.json";
            #endregion
            #region Health Graph
            /// <summary>
            /// Animal HE alth Graph Data File Path
            /// </summary>
            public const string AnimalHealthGraphDataFilePath = "AnimalHealthGraphData.json";
            /// <summary>
            /// Animal Health Graph Setup File Path
            /// </summary>
            public const string AnimalHealthGraphSetupFilePath = "AnimalHealthGraphSetup.json";
            #endregion
            #region Shift Milk Graph
            /// <summary>
            /// Animal Shift Milk Graph Data File Path
            /// </summary>
            public const string AnimalShiftMilkGraphDataFilePath = "AnimalShiftMilkGraphData.json";
            #endregion
            #endregion
            #region Other

            /// <summary>
            /// Sires Data File Path
            /// </summary>
            public const string SiresDataFilePath = "SiresData.json";
            
            /// <summary>
            /// Timeline Finishing File Path
            /// </summary>
            public const string TimelineFinishingFilePath = "TimelineFinishingData.json";

            /// <summary>
            /// Available Events Model File Path
            /// </summary>
            public const string AvailableEventsModelFilePath = "AvailableEventsModel.json";
            
            /// <summary>
            /// LED Lightning Report File Path
            /// </summary>
            public const string LedLightningReportFilePath = "LedLightningReport.json";

            /// <summary>
            /// Configuration File Path
            /// </summary>
            public const string ConfigurationFilePath = "ConfigurationResponse.json";

            /// <summary>
            /// Data Sharing File
            /// </summary>
            public const string DataSharingSignInFilePath = "DataSharingSignIn.json";
            
            /// <summary>
            /// Led Working List File Path
            /// </summary>
            public const string LedWorkingListFilePath = "LedWorkingList.json";

            /// <summary>
            /// Group Notes List File Path
            /// </summary>
            public const string GroupNotesListFilePath = "GroupNotesList.json";
            
            /// <summary>
            /// Group Details File Path
            /// </summary>
            public const string GroupDetailsFilePath = "GroupDetailsData.json";
            
            /// <summary>
            /// Group Notes MetaData File Path
            /// </summary>
            public const string GroupNotesMetaDataFilePath = "GroupNotesMetadata.json";
            
            /// <summary>
            /// Group Routine List File Path
            /// </summary>
            public const string GroupRoutineListFilePath = "GroupRoutineList.json";
            
            /// <summary>
            /// Expected Calving File Path
            /// </summary>
            public const string ReportExpectedCalvingFilePath = "ReportExpectedCalving.json";
            
            /// <summary>
            /// KPIs File Path
            /// </summary>
            public const string KPIsFilePath = "KPIsData.json";
            
            /// <summary>
            /// Cow Events Mock Data
            /// </summary>
            public const string CowEventsData = "CowEventsData.json";

            /// <summary>
            /// Expected Calving Gdata File Path
            /// </summary>
            public const string ExpectedCalvingGraphFilePath = "ExpectedCalvingGraphData.json";

            /// <summary>
            /// Parlors List File Path
            /// </summary>
            public const string ParlorsListFilePath = "ParlorsListData.json";
            
            /// <summary>
            /// Abnormal Cows File Pasth
            /// </summary>
            public const string AbnormalCowsFilePath = "AbnormalCowsListData.json";

            /// <summary>
            /// Milking Effectiveness MetaData File Path
            /// </summary>
            public const string MilkingEffectivenessMetaDataModelFilePath = "MilkingEffectivenessMetaDataModel.json";
            
            /// <summary>
            /// Milking Effectiveness Cows File Path
            /// </summary>
            public const string MilkingEffectivenessCowsFilePath = "MilkingEffectivenessCowsData.json";
            
            /// <summary>
            /// Milking Effectiveness Milk File Path
            /// </summary>
            public const string MilkingEffectivenessMilkFilePath = "MilkingEffectivenessMilksData.json";

            /// <summary>
            /// Milking Points List File Path
            /// </summary>
            public const string MilkingPointsListFilePath = "MilkingPointsList.json";
            
            /// <summary>
            /// Milking Point Details File Path
            /// </summary>
            public const string MilkingPointDetailsFilePath = "MilkingPointDetails.json";
            
            /// <summary>
            /// Cow Chart Data File Path
            /// </summary>
            public const string CowChartData = "CowChartData.json";

            /// <summary>
            /// Animal Details File Path
            /// </summary>
            public const string AnimalDetailsFilePath = "AnimalDetails.json";

            /// <summary>
            /// Home Page Data File Path
            /// </summary>
            public const string HomePageDataFilePath = "HomePageData.json";
            #endregion
        }

        /// <summary>
        /// Eid Wand configurations and command keys
        /// </summary>
        public class Wand
        {
            /// <summary>
            /// Eid Wand Command List 
            /// </summary>
            public class Commands
            {
                /// <summary>
                /// Command Heading
                /// </summary>
                public const string GetVersion = "v\r\n";
                /// <summary>
                /// Command
                /// </summary>
                public const string GenerateBeep = "beep {0} {1} {2} \r\n";
                /// <summary>
                /// Command
                /// </summary>
                public const string GenerateVibration = "vib {0} {1} {2} \r\n";
                /// <summary>
                /// Command
                /// </summary>
                public const string ChangeReadMode = "read_mode {0}\r\n";
                /// <summary>
                /// Command
                /// </summary>
                public const string DisplayText = "disp \"{0}\" IN M\r\n";
            }

            /// <summary>
            /// Eid Wand Error Message Keys in the App
            /// </summary>
            public class ErrorMessage
            {
                /// <summary>
                /// Error Messge
                /// </summary>
                public const string AnimalNotFound = "WandError_AnimalNotFound";
            }

            /// <summary>
            /// List of Valbelio starting names of Eid Wand
            /// </summary>
            public static System.Collections.Generic.List<string> ValbelioStartingNames = new System.Collections.Generic.List<string>()
            {
                "RS420"
            };

            /// <summary>
            /// List of Agrident starting manes of Eid Wand
            /// </summary>
            public static System.Collections.Generic.List<string> AgridentStartingNames = new System.Collections.Generic.List<string>()
            {
                "AWL200",
                "AWR250",
                "AWR300",
                "APR250",
                "APR600"
            };

            /// <summary>
            /// Minum Valbelio Firware Version one
            /// </summary>
            public static Version MinimumValbelioFirmwareVersion = new Version(2, 40, 2);
            /// <summary>
            /// Minumim Agrident Firmware Version one
            /// </summary>
            public static Version MinimumAgridentFirmwareVersion = new Version(1, 11);

            /// <summary>
            /// Minumum Server Version (COMPABILITY)
            /// </summary>
            public static Version MinimumServerVersion = new Version(3, 3);
            /// <summary>
            /// Timeout (Between checking to populate the working list for offline functionality
            /// </summary>
            public const int FetchWorkingListInterval = 600000;
            /// <summary>
            /// Found on Working list Display text
            /// </summary>
            public const string FoundOnWorkingListDisplayText = "In List";
            /// <summary>
            /// No text in the entry field to know if we found an animal in the working list or not yet.
            /// </summary>
            public const string NotFoundOnWorkingListDisplayText = "Not In List";
            /// <summary>
            /// Device Scanning for timeout
            /// </summary>
            public const int WandScanningTimeout = 30000;
            /// <summary>
            /// Between read timeout (Waiting for consecutive scans and saving to SQL Lite for offline mode)
            /// </summary>
            public const int BetweenReadsTimeout = 1800000;
            /// <summary>
            /// Scanners get confused come when multiple commands are issued that don't get translated (cues and read mode)
            /// </summary>
            public const string DataTransmissionEnd = "\r\n";
        }

        /// <summary>
        /// Constant Report Keys that can be navigated to
        /// </summary>
        public class Reports
        {
            /// <summary>
            /// Excpecting Calving Report Key
            /// </summary>
            public const int ExpectedCalving = 42029;
        }

        /// <summary>
        /// Led/Lightning Keys
        /// </summary>
        public class Led
        {
            /// <summary>
            /// Max Dr Fast Blink Push Notification Value
            /// </summary>
            public const int MaxDurationBlinkFast = 240;
            /// <summary>
            /// Max Dur Slow Blink Push Notification Value
            /// </summary>
            public const int MaxDurationBlinkSlow = 600;
        }

        /// <summary>
        /// Version Numbers that match what is on the nuget
        /// </summary>
        public class VersionNumber
        {
            /// <summary>
            /// Verion One .2
            /// </summary>
            public const string V1_0 = "1.0";
        }

        /// <summary>
        /// Navigation Parameters
        /// </summary>
        public class Navigation
        {
            /// <summary>
            /// For identifying if the user pressed back or not.
            /// </summary>
            public const string ClearBackStackKey = "ClearBackStack";
        }

        /// <summary>
        /// Server Response Constants
        /// </summary>
        public class ResponseStatusCode
        {
            /// <summary>
            /// Too many requests
            /// </summary>
            public const int TooManyRequests = 429;
        }
    }
}
