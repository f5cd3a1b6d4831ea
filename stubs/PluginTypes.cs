// Stand-ins for the types that the vendored Play Games and Mobile Ads interface files in src/ name
// (Com.Google.Android.Gms.*, GooglePlayGames.IClientImpl). Nothing calls a member of them: they only
// need to exist. AdRequest and the two event argument types are in GoogleMobileAds.cs.
namespace Stores.Helpers
{
    public class Status { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public interface PendingResult<R> { }

    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}

namespace GooglePlayGames
{
    public interface TokenClient { }
}

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration { }

    public enum CommonStatusCodes { }

    public class PlayerStats { }

    public enum Gravity { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}
