/*
 * Delegate type that takes a DialogResult and is used as a message box callback.
 */
namespace Assets.Scripts.General
{
    public delegate void MessageBoxCallBack(DialogResult dialogResult);
}
