/*
 * Button sets a message box can show: OK, OK/Cancel, Yes/No.
 */
namespace Assets.Scripts.Common
{
    public enum MessageBoxButtons
    {
        OK,
        OKCancel,
        YesNo
    }
}
