using UnityEngine;

public class ExtraTimeButton : MonoBehaviour
{
}
