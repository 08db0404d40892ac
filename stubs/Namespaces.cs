// Stand-ins for packages that the scripts name only in their usings: DOTween (DG.Tweening), Nice
// Vibrations (MoreMountains.NiceVibrations), Unity Ads (UnityEngine.Advertisements) and Unity's
// web requests (UnityEngine.Networking). Each holds one empty class so that its using compiles.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}

namespace MoreMountains.NiceVibrations
{
    public static class MMVibrationManager
    {
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
    }
}
