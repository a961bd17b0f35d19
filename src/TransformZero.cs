/*
 * Sets an object's local transform when it is enabled in play mode and offers editor tools through
 * inspector checkboxes. In play mode, OnEnable either zeroes local position and rotation or
 * applies the stored localPosition, localRotation and, if scale is set, localScale. In edit mode,
 * Update treats Get, Set and Zero as a mutually exclusive choice. Copy and Paste move values
 * through a static clipboard shared by every instance.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TransformZero : MonoBehaviour
{
    /// <summary>
    /// Static clipboard: copying on one object and pasting on another moves values between them.
    /// </summary>
    static Vector3 copiedlocalPosition;
    static Quaternion copiedlocalRotation;
    static Vector3 copiedScale;

    public bool transformZero = true;

    public bool scale = false;
    public Vector3 localPosition;
    public Quaternion localRotation;
    public Vector3 localScale;

    public bool GetInEditMode = false;
    public bool SetInEditMode = false;
    public bool ZeroInEditMode = false;
    public bool CopyInEditMode = false;
    public bool PasteInEditMode = false;

    bool lastGetInEditMode = false;
    bool lastSetInEditMode = false;
    bool lastZeroInEditMode = false;

    void OnEnable()
    {
        // Snapshots the toggles so their initial state is not taken as a change on the first
        // editor Update.
        lastGetInEditMode = GetInEditMode;
        lastSetInEditMode = SetInEditMode;
        lastZeroInEditMode = ZeroInEditMode;
        if(Application.isPlaying)
        {
            // Play mode clears the editor toggles.
            GetInEditMode = false;
            SetInEditMode = false;
            ZeroInEditMode = false;

            if (transformZero)
            {
                transform.localPosition = Vector3.zero;
                transform.localRotation = Quaternion.identity;
            }
            else
            {
                transform.localPosition = localPosition;
                transform.localRotation = localRotation;

                if (scale) transform.localScale = localScale;
            }
        }
    }
    // Use this for initialization
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        if(!Application.isPlaying)
        {
            // Whichever toggle changed first in this order wins and clears the other two; turning
            // one off also clears them.
            if (lastGetInEditMode != GetInEditMode)
            {
                SetInEditMode = false;
                ZeroInEditMode = false;

                lastGetInEditMode = GetInEditMode;
                lastSetInEditMode = SetInEditMode;
                lastZeroInEditMode = ZeroInEditMode;
            }
            else if (lastSetInEditMode != SetInEditMode)
            {
                GetInEditMode = false;
                ZeroInEditMode = false;

                lastGetInEditMode = GetInEditMode;
                lastSetInEditMode = SetInEditMode;
                lastZeroInEditMode = ZeroInEditMode;
            }
            else if (lastZeroInEditMode != ZeroInEditMode)
            {
                GetInEditMode = false;
                SetInEditMode = false;

                lastGetInEditMode = GetInEditMode;
                lastSetInEditMode = SetInEditMode;
                lastZeroInEditMode = ZeroInEditMode;
            }

            // PASTE
            if (PasteInEditMode)
            {
                // Paste and Copy are not cleared, so while ticked they act on every editor Update.
                // Paste runs first, so with both ticked the clipboard is re-read from the pasted
                // values.
                transform.localPosition = copiedlocalPosition;
                transform.localRotation = copiedlocalRotation;

                if (scale) transform.localScale = copiedScale;
            }
            
            // COPY
            if(CopyInEditMode)
            {
                copiedlocalPosition = transform.localPosition;
                copiedlocalRotation = transform.localRotation;
                // Scale is always copied, but pasted only when scale is set.
                copiedScale = transform.localScale;
            }

            if (GetInEditMode)
            {
                // While ticked, Get keeps pulling the transform into the fields on every Update,
                // and Set keeps pushing them back.
                localPosition = transform.localPosition;
                localRotation = transform.localRotation;

                if (scale) localScale = transform.localScale;
            }
            else if (SetInEditMode)
            {
                transform.localPosition = localPosition;
                transform.localRotation = localRotation;

                if (scale) transform.localScale = localScale;
            }
            else if (ZeroInEditMode)
            {
                // Zero is one-shot: it unticks itself and updates the last value so the untick is
                // not seen as a change.
                ZeroInEditMode = false;

                transform.localPosition = Vector3.zero;
                transform.localRotation = Quaternion.identity;
                lastZeroInEditMode = ZeroInEditMode;
            }
        }
    }
}
