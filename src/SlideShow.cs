/*
 * Cycles through SlideShowObjects, showing one at a time for timeStep seconds.
 */
using UnityEngine;

public class SlideShow : MonoBehaviour
{
    public float timeStep = 2f;
    float time;

    public GameObject[] SlideShowObjects;
    int current;

    void OnEnable()
    {
        // A random negative start delays the first switch by up to 1.5 s. For example, a random
        // value of 0.4 gives -0.6, so the first step comes after 2.6 s with the default timeStep.
        time = -Random.value * 1.5f;
        for(int i = 0; i < SlideShowObjects.Length; i++)
        {
            SlideShowObjects[i].gameObject.SetActive(i == current);
        }
    }

    void Update()
    {
        time += Time.deltaTime;
        if (time > timeStep)
        {
            time = 0;
            current = (current + 1) % SlideShowObjects.Length;
            // Reuses OnEnable to show only the new index; this also replaces the zero above with a
            // fresh random delay.
            OnEnable();
        }
    }
}
