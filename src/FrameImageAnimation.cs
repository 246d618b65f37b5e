/*
 * Plays a flip-book animation over a list of transforms. Only the current frame has scale one and
 * all others are scaled to zero. The index advances cyclically every frameInterval seconds. With
 * ignoreTimeScale set it uses unscaled time, so it keeps running when timeScale is zero. An empty
 * list disables the component at start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FrameImageAnimation : MonoBehaviour
{
    public bool ignoreTimeScale;
    public float frameInterval;
    public List<Transform> frames = new List<Transform>();
    public float nextLeftTime;
    public int currentStateIndex;
    public Transform framesParent;

    // Use this for initialization
    void Start()
    {
        if (frames.Count < 1)
        {
            enabled = false;
        }
        else
        {
            // Starting at -1 makes the first NextFrameState show frame 0.
            currentStateIndex = -1;
            NextFrameState();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (ignoreTimeScale)
        {
            nextLeftTime -= Time.unscaledDeltaTime;
        }
        else
        {
            nextLeftTime -= Time.deltaTime;
        }
        if (nextLeftTime <= 0)
        {
            NextFrameState();
        }
    }

    [ContextMenu("NextFrameState")]
    public void NextFrameState()
    {
        // Modulo wraps the index, so with 4 frames index 3 moves to 0.
        SetFrameIndex((currentStateIndex + 1) % frames.Count);
        nextLeftTime = frameInterval;
    }

    public void SetFrameIndex(int targetIndex)
    {
        currentStateIndex = targetIndex;
        for (int i = 0; i < frames.Count; i++)
        {
            frames[i].localScale = Vector3.zero;
        }
        // An out-of-range index leaves every frame hidden, since all were zeroed first.
        if (targetIndex >= 0 && targetIndex < frames.Count)
            frames[targetIndex].localScale = Vector3.one;
    }

    [ContextMenu("GetFrames")]
    public void GetFrames()
    {
        frames.Clear();
        for (int i = 0; i < framesParent.childCount; i++)
        {
            frames.Add(framesParent.GetChild(i));
        }
        // Sorting by sibling index makes the frame order follow the hierarchy order under
        // framesParent.
        frames.Sort((a, b) => a.GetSiblingIndex() - b.GetSiblingIndex());
    }
}
