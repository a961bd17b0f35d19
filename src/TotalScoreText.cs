/*
 * On every enable, writes Score.score into the attached TextMesh, which is looked up once and then
 * cached.
 */
using UnityEngine;

public class TotalScoreText : MonoBehaviour {
    TextMesh textMesh;

    void OnEnable() {
        if(textMesh == null) {
            textMesh = GetComponent<TextMesh>();
        }
        textMesh.text = Score.score.ToString();
    }
}
