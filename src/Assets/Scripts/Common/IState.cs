/*
 * State contract: activation receives an untyped argument; deactivation takes none.
 */
namespace Assets.Scripts.Common
{
    public interface IState
    {
        void Activate(object obj);
        void Deactivate();
    }
}
