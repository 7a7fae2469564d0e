/*
 * Three unlock offer kinds: Premium, Skin and FacebookLike.
 */
namespace Assets.Scripts.GameOverUtils
{
    internal enum UnlockOfferType
    {
        Premium,
        Skin,
        FacebookLike
    }
}
