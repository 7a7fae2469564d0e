/*
 * Callback signature receiving the DialogResult a message box closed with.
 */
namespace Assets.Scripts.Common
{
    public delegate void MessageBoxCallBack(DialogResult dialogResult);
}
