/*
 * Two intensity levels, low and high, taken by IIntensityEffect.
 */
namespace Assets.Scripts.DubstepUtils
{
    internal enum DubstepIntensity
    {
        Low,
        High
    }
}
