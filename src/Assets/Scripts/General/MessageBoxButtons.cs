/*
 * Button sets a message box can show: OK, OK/Cancel or Yes/No.
 */
namespace Assets.Scripts.General
{
    public enum MessageBoxButtons
    {
        OK,
        OKCancel,
        YesNo
    }
}
