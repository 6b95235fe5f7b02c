// Stand-in of the farm server, for running Seldetro off the farm: login, tokens, configuration,
// about, outbox and the other setup routes.
using Newtonsoft.Json.Linq;

namespace FarmServer;

public static class SetupHandlers
{
    public static object HomePage(Call c) => Routes.Table();

    public static object AuthStatus(Call c) => new { c.S.Farm.ServerVersion };

    /// <summary>A wrong email, password or farm gets 401, which the app shows as "unauthorized".</summary>
    public static object Login(Call c)
    {
        var body = c.BodyObject;
        var user = c.S.User;
        var ok = string.Equals((string)body["email"], user.Email, StringComparison.OrdinalIgnoreCase)
                 && (string)body["password"] == user.Password
                 && string.Equals((string)body["farmId"], c.S.Farm.FarmId, StringComparison.OrdinalIgnoreCase);
        if (!ok)
            return new Reply(401, new { Succeeded = false, Failures = new[] { new { Key = "WrongCredentials", FieldName = "password" } } });
        return new { AccessToken = Issue(c.S.AccessTokens), RefreshToken = Issue(c.S.RefreshTokens), HasNeverSignedEula = false };
    }

    public static object Refresh(Call c)
    {
        c.S.RefreshTokens.Remove(c.Http.Request.Headers.Authorization.ToString()[7..]);
        return new { RefreshToken = Issue(c.S.RefreshTokens), AccessToken = Issue(c.S.AccessTokens) };
    }

    private static string Issue(HashSet<string> tokens)
    {
        var token = FarmState.NewToken();
        tokens.Add(token);
        return token;
    }

    public static object Network(Call c) => new { ServerIP = c.Http.Connection.LocalIpAddress?.MapToIPv4().ToString() };

    public static object Authorized(Call c) => new { Result = new { Authorized = true, IsEulaRequired = false, Failures = new object[0] } };

    public static object LoginModel(FarmState s)
    {
        var f = s.Farm;
        return new
        {
            f.FarmMode,
            ThirdPartyParameters = f.ThirdPartyParameters ?? new JObject(),
            BizModeParameters = new { f.ApplicationBundle, f.FinishingApplicationBundle, f.YoungStockApplicationBundle },
            f.FarmId,
            f.FarmPackage,
            f.ServerStatus,
            f.DisplayVersion,
            User = new { s.User.FarmRole, s.User.MessagingLanguage },
            f.FarmName,
            PremiumTrialInfo = new
            {
                Link = f.PremiumTrialLink,
                RemainingDays = f.PremiumTrialStatus == "Active" ? f.PremiumTrialDays : (int?)null,
                ActualPlan = new { Youngstock = f.YoungStockApplicationBundle, Heifers = f.ApplicationBundle, Cows = f.ApplicationBundle }
            },
            supportedVersions = new { minIOS = f.MinIOS, minAndroid = f.MinAndroid },
            f.IsSortingEnabled,
            TimeZone = f.TimeZone ?? JObject.FromObject(new { UtcOffset = 0, DstOffset = 0 }),
            f.IsLedOperationEnabled,
            f.IsLedOperationSupported,
            f.ContactUsUrl,
            f.IsTerminalModeEnabled,
            f.IsBizModel,
            f.GroupGraphSupported,
            f.ScaleUnitType
        };
    }

    public static object About(Call c)
    {
        var f = c.S.Farm;
        return new
        {
            Linked = f.ThirdPartyName != null,
            ThirdParty = f.ThirdPartyName == null ? null : new { Name = f.ThirdPartyName },
            State = f.ServerStatus,
            f.BizModel,
            PopulationPlan = new { YoungStock = f.YoungStockApplicationBundle, Cows = f.ApplicationBundle, Heifers = f.ApplicationBundle }
        };
    }

    public static object Outbox(Call c) => new { Polls = c.S.Outbox.Select(p => new { PollingKey = p.Key, Guid = p.Value }) };

    /// <summary>A trial can be approved only once the farm offers one (a trial link in the seed).</summary>
    public static object EditPremiumTrial(Call c)
    {
        var f = c.S.Farm;
        var wanted = (string)c.BodyObject["Status"];
        if (f.PremiumTrialLink == null || f.PremiumTrialStatus != "AwaitingApproval" || wanted != "Active")
            return new Reply(400, new { Status = f.PremiumTrialStatus });
        f.PremiumTrialStatus = "Active";
        f.ApplicationBundle = "Premium";
        c.S.Touch("PremiumTrialStarts");
        return new { Status = f.PremiumTrialStatus };
    }

    /// <summary>The data-sharing sign-in checks the farm user's own credentials.</summary>
    public static object DataSharingSignIn(Call c)
    {
        var id = Guid.NewGuid().ToString();
        var ok = (string)c.BodyObject["AdminName"] == c.S.User.Email && (string)c.BodyObject["Password"] == c.S.User.Password;
        c.S.DataSharing[id] = ok ? "Success" : "Failed";
        return new { Result = new { CorrelationId = id } };
    }

    public static object DataSharingStatus(Call c)
    {
        var status = c.S.DataSharing.GetValueOrDefault(c.Q("correlationId") ?? "", "Failed");
        return new
        {
            Result = new
            {
                ProvisioningLink = status == "Success" ? c.S.Farm.ProvisioningLink : null,
                Succeeded = status == "Success",
                Error = status == "Success" ? "Null" : "WrongCredentials",
                PollingStatus = status
            }
        };
    }

    /// <summary>The stand-in installs no server software, so every batch request is refused as not supported.</summary>
    public static object SoftwareBatch(Call c) => new { SoftwareBatchResponse = "NotSupportedDevice" };
}
