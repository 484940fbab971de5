/*
 * Plays a chain of interpolation segments one after another as a single animated value. Segments
 * are appended in order. Start resets every segment and starts the first. Each Update advances the
 * current segment and carries leftover time into the next one when it finishes. The result is
 * published in currentValue, and GetValueAt samples the chain at an absolute time without touching
 * playback state.
 */
using System;
using System.Collections;
using UnityEngine;
public class IGInterpolatorArray
{
    public bool isRunning;
    private ArrayList arrInterpSeg = new ArrayList();
    private IGInterpolator currSeg;
    private int currSegIdx = 0;
    public float currentValue;
    /// <summary>
    /// Time the finished segment ran past its end in its last frame; it is added to the next Update
    /// so the following segment doesn't lose it.
    /// </summary>
    private float lastOverlap = 0f;

    public void Clear()
    {
        arrInterpSeg.Clear();
    }

    public int GetCurrentSegmentIndex()
    {
        return currSegIdx;
    }

    public int GetSegmentsNumber()
    {
        if (arrInterpSeg != null)
            return arrInterpSeg.Count;
        return 0;
    }

    public void Start()
    {
        currSegIdx = 0;
        int size = arrInterpSeg.Count;
        // With no segments, isRunning is left unchanged.
        if (size == 0)
            return;
        // Resets each segment and marks it stopped, so only the first segment, restarted below, is
        // running.
        for (int i = 0; i < size; i++)
        {
            IGInterpolator interp = (IGInterpolator) arrInterpSeg[i];
            interp.Start();
            interp.isRunning = false;
        }
        currSeg = (IGInterpolator) arrInterpSeg[currSegIdx];
        currSeg.Start();
        isRunning = true;
    }

    public void AddNewSegment(IGInterpolator newSeg)
    {
        if (newSeg != null)
            arrInterpSeg.Add(newSeg);
    }

    public IGInterpolator GetSegment(int idx)
    {
        if (idx >= 0 && idx < arrInterpSeg.Count)
            return (IGInterpolator)arrInterpSeg[idx];
        return null;
    }

    public void AddNewSegment(float startVal, float endVal, float duration, byte type = IGInterpolator.LINEAR)
    {
        IGInterpolator newSeg = new IGInterpolator();
        newSeg.SetType(type);
        newSeg.SetInterpolationDomain(startVal, endVal);
        newSeg.SetDuration(duration);
        AddNewSegment(newSeg);
    }

    /// <summary>
    /// Accumulates segment start offsets. For example, with durations 2 and 3, timeVal 3.5 lands in
    /// the second segment at local time 1.5. A boundary time goes to the earlier segment, and a
    /// time outside the chain returns 0.
    /// </summary>
    public float GetValueAt(float timeVal)
    {
        float time = 0;
        int size = arrInterpSeg.Count;
        for (int i = 0; i < size; i++)
        {
            IGInterpolator seg = (IGInterpolator) arrInterpSeg[i];
            if (timeVal >= time && timeVal <= time + seg.duration)
            {
                return seg.GetValueAt(timeVal - time);
            }
            time += seg.duration;
        }
        return 0;
    }


    public void Update(float fdt)
    {
        if (!isRunning)
            return;
        currSeg = (IGInterpolator) arrInterpSeg[currSegIdx];
        if (currSeg.isRunning)
        {
            currSeg.Update(fdt + lastOverlap);
            lastOverlap = 0f;
            if (!currSeg.isRunning)
            {
                lastOverlap = currSeg.lastFrameOverlapTime;
                currSegIdx++;
                if (currSegIdx < arrInterpSeg.Count)
                {
                    currSeg = (IGInterpolator) arrInterpSeg[currSegIdx];
                    // The new segment is started but not advanced this frame, so currentValue
                    // takes its start value.
                    currSeg.Start();
                    currentValue = currSeg.currValue;
                }
                else
                {
                    // The last segment has finished, so the chain holds its end value and stops.
                    currentValue = currSeg.end;
                    isRunning = false;
                }
            }
            else
            {
                currentValue = currSeg.currValue;
            }
        }
        else
        {
            currentValue = currSeg.end;
            isRunning = false;
        }
    }
}
