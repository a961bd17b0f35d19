/*
 * Shows OnTimeAtackObject on the summary screen only when the gameplay mode is TIME_ATACK.
 */
using UnityEngine;

public class SummaryControler : MonoBehaviour
{
    public GameObject OnTimeAtackObject;

    void OnEnable()
    {
        OnTimeAtackObject.SetActive(SingletonBehaviour<GameplayManager>.Instance.type == GameplayManager.GameplayMode.TIME_ATACK);
    }
}
