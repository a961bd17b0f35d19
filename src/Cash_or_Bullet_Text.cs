using UnityEngine;

/// <summary>
/// Shows an amount of cash or bullet time in its TextMesh.
/// </summary>
public class Cash_or_Bullet_Text : MonoBehaviour
{
    public int amount;

    public void UpdateSelf()
    {
        GetComponentInChildren<TextMesh>().text = amount.ToString();
    }
}
