using System;

namespace Assets.Scripts.SkinUtils
{
  /// <summary>
  /// Sent by PackCompletedDialog.Closed to report which skin the dialog showed.
  /// </summary>
  internal class SkinUnlockedDialogEventArgs : EventArgs
  {
    public SkinUnlockedDialogEventArgs(bool skinActivated, Skin skin)
    {
      SkinActivated = skinActivated;
      Skin = skin;
    }

    public bool SkinActivated { get; private set;}
    public Skin Skin{ get; private set;}
  }
}
