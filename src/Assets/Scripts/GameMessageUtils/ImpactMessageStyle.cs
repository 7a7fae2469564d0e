/*
 * Two impact message styles: subtle and prominent.
 */
namespace Assets.Scripts.GameMessageUtils
{
    public enum ImpactMessageStyle
    {
        Subtle,
        Prominent
    }
}
