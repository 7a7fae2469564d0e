/*
 * Event data holding an integer's value before and after a change, used here for scores,
 * multipliers and spill counts.
 */
using System;

namespace Assets.Scripts.Game
{
  public class ValueChangedEventArgs : EventArgs
  {
    public ValueChangedEventArgs(int previousValue, int newValue)
    {
      PreviousValue = previousValue;
      NewValue = newValue;
    }

    public int PreviousValue { get; private set; }
    public int NewValue { get; private set; }
  }
}
