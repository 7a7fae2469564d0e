// Stands in for DOTween's delegate types: value getter/setter of a tween and its callbacks.
namespace DG.Tweening
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public delegate void TweenCallback();
}
