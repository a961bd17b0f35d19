/*
 * Declares a single OnTouch callback for objects that react to a button touch.
 */
namespace Stuff {
    interface IDelegateForButton {
        void OnTouch();
    }
}
