// Stand-in for UnityEngine.SocialPlatforms.IAchievement: an achievement as the platform returns it (no members are read).
namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
    }
}
