/*
 * Names three bounds-test modes: center, onScreen and offScreen.
 */
namespace Assets.Scripts.Common
{
    public enum BoundsTest
    {
        center,
        onScreen,
        offScreen
    }
}
