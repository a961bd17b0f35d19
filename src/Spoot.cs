/*
 * A collectible checkpoint that turns green when the current car comes within range, plays a
 * sound, and reports itself to the DriftBurner or Tutorial manager. It then hides its flag and
 * destroys itself after about one second. Non-positive ones start tinted blue, and CompareTo
 * orders checkpoints by id.
 */
using UnityEngine;
using System;

public class Spoot : MonoBehaviour, IComparable<Spoot>
{
	public float size = 4.5f;
	public GameObject choragiew;
	public SpootType type;
	public int id;
	public GameObject sign;

	private bool achieved;
	private float time = 1;

	public bool positive = true;
	
	void Start()
	{
		if (!positive)
		{
			sign.renderer.material.SetColor("_TintColor", new Color(0, 75 / 255f, 1f, 1));
			if(choragiew)
				choragiew.renderer.material.SetColor("_TintColor", new Color(0, 75 / 255f, 1f, 1));
		}
	}

	void Update()
	{
		if (!achieved)
		{
			// The pickup radius scales with size: the default 4.5 gives 5.8 units, and size 9
			// gives 11.6.
			if (Vector3.Distance(CurrentCar.transform.position, transform.position) < size * 5.8f / 4.5f)
			{
				achieved = true;
				SoundManager.Play.Checkpoint();
				sign.renderer.material.SetColor("_TintColor", new Color(0.1f, 1f, 0.33f, 1));
				
				if(choragiew)
					choragiew.renderer.material.SetColor("_TintColor", new Color(0.1f, 1f, 0.33f, 1));

				if (LevelsManager.CurrentLevel.type == LevelType.DriftBurner)
				{
					// Collection is reported only in DriftBurner and Tutorial levels.
					DriftBurnerManager.Instance.Collect(this);
				}
				
				if(LevelsManager.CurrentLevel.type == LevelType.Tutorial)
				{
					TutorialManager.Instance.Collect( this );
				}
			}
		}
		// Also runs in the frame of pickup, so the one-second countdown starts at once and the
		// game object is destroyed once time falls below 0.
		if (achieved)
		{
			sign.GetComponent<MeshSpoot>().achieved = true;
			
			if(choragiew)
				choragiew.gameObject.SetActive(false);

			time -= Time.deltaTime * 1f;
			if (time < 0)
			{
				Destroy(gameObject);
			}
		}
	}

	public int CompareTo(Spoot other)
	{
		return id.CompareTo(other.id);
	}
}
