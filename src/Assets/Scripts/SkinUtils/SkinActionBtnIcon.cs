/*
 * Three icons a skin action button can show: Play, FacebookLike, Premium.
 */
namespace Assets.Scripts.SkinUtils
{
    internal enum SkinActionBtnIcon
    {
        Play,
        FacebookLike,
        Premium
    }
}
