using UnityEngine;

public class RendererExtraPriority : MonoBehaviour
{
	public int extra_queeue;
	// Use this for initialization
	void Start()
	{
		// Pushes the material into a queue past all standard queues, offset by extra_queeue.
		renderer.material.renderQueue = 8001 + extra_queeue;
	}

	// Update is called once per frame
	void Update()
	{

	}
}
