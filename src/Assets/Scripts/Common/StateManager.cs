namespace Assets.Scripts.Common
{
    /// <summary>
    /// Holds one current state: switching deactivates the old state, then activates the new one
    /// with the given argument.
    /// </summary>
    public class StateManager<T> where T : class, IState
    {
        public T CurrentState { get; private set; }

        /// <summary>
        /// The new state is current before its Activate runs, so Activate may itself switch to
        /// another state.
        /// </summary>
        public void SetState(T state, object arg = null)
        {
            if (CurrentState != null)
            {
                CurrentState.Deactivate();
            }

            CurrentState = state;
            CurrentState.Activate(arg);
        }
    }
}
