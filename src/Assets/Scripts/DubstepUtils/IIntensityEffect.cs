/*
 * Contract for anything that can be set to a DubstepIntensity level.
 */
namespace Assets.Scripts.DubstepUtils
{
    internal interface IIntensityEffect
    {
        void SetIntensity(DubstepIntensity intensity);
    }
}
