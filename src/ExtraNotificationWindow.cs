/*
 * An empty MonoBehaviour marking a window that ExtraNotification shows and hides.
 */
using UnityEngine;

public class ExtraNotificationWindow : MonoBehaviour
{
}
