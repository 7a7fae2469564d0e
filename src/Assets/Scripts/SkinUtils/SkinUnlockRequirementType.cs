/*
 * Two requirements that can gate a skin unlock: FacebookLike or Premium.
 */
namespace Assets.Scripts.SkinUtils
{
    internal enum SkinUnlockRequirementType
    {
        FacebookLike,
        Premium
    }
}
