using UnityEngine;

/// <summary>
/// Base for menu buttons; subclasses set up in Init, called from Start.
/// </summary>
public class MenuButton : Touchable
{

	// Use this for initialization
	void Start()
    {
        Init();
	}

    protected virtual void Init()
    {

    }
}
