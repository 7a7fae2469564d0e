// Stands in for the native share plugin's NativeShare component: prints the text it would share with a
// screenshot and keeps it for tests.
using UnityEngine;

public class NativeShare : MonoBehaviour
{
    /// <summary>
    /// The text of the last share, for tests.
    /// </summary>
    internal static string LastSharedText;

    public void ShareScreenshotWithText(string text)
    {
        LastSharedText = text;
        Debug.Log("[Share] screenshot with text: " + text);
    }
}
