/*
 * A menu listener that reacts when its screen is shown. It can open a notification window,
 * collapse its width and grow it back each frame, and reparent anchored objects under itself. It
 * can also animate its texture tiling to match its proportions, with a slow pulse.
 */
using UnityEngine;

public class ShowHideInMenu : MenuObjectListener
{
     
    /// <summary>
    /// Local scale captured in Awake; the target the rescale animation returns to.
    /// </summary>
    private Vector3 scale;
    public bool rescale = false;
    public float rescaleSpeed = 10f;
    public bool rescaleTile;

    public float aspect = 1f;

    public GameObject[] ObjectsToAnchor;

    public bool showOnAnchor = true;

    public ExtraNotificationWindow windowToShow;

    void Awake()
    {
        GetIdFromCamera();
        EventDispatcherMainMenu.Show += Show;
        EventDispatcherMainMenu.Hide += Hide;

        scale = transform.localScale;
    }
    public override void OnShow()
    {
        if (windowToShow != null)
            SingletonBehaviour<ExtraNotification>.Instance.ShowSomething(windowToShow);

        if (rescale)
            transform.localScale = 0.001f * Vector3.right * transform.localScale.x + Vector3.up * transform.localScale.y + Vector3.forward * transform.localScale.z;

        foreach (GameObject o in ObjectsToAnchor)
        {
            Stuff.TransformUtilities.SetParentAndResetTransform(o, gameObject, false);
            if (showOnAnchor)
            {
                o.SetActive(true);
                o.transform.localScale = UnityEngine.Vector3.one;
            }
        }
    
    }

    void Update()
    {
        if (rescale)
            transform.localScale = Vector3.Lerp(transform.localScale, scale, rescaleSpeed * Time.deltaTime);


        if (rescaleTile)
        {

            // Tiling follows the object's proportions, normalized so the larger axis is 1: x scale
            // 2 and y scale 1 with aspect 1 give (1, 0.5).
            Vector2 s = aspect * transform.localScale.x * Vector2.right + transform.localScale.y * Vector2.up;
            float m = Mathf.Max(s.x, s.y);


            if(m!=0)
                s /= m;

            // The factor swings between 1 and 1.04, one cycle about every 8 seconds.
            s *= 1f + (1f + Mathf.Sin(Time.time * 3.15f * 0.25f)) * 0.02f;

            renderer.material.SetTextureScale("_MainTex", s);

        }

    }
}
