/*
 * Callback signature that takes no parameters and returns nothing.
 */
namespace Assets.Scripts.Common
{
    public delegate void Invokable();
}
