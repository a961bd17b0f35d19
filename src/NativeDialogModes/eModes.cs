/*
 * Lists the two modes a native dialog can open in; it holds no logic.
 */
namespace NativeDialogModes {
    public enum eModes {
        WEBVIEW_DIALOG_MODE,
        FAST_APP_SWITCH_SHARE_DIALOG
    }
}
