/*
 * Names the two dialog modes in the NativeDialogModes namespace.
 */
namespace NativeDialogModes
{
    public enum eModes
    {
        WEBVIEW_DIALOG_MODE,
        FAST_APP_SWITCH_SHARE_DIALOG,       
    }
}
