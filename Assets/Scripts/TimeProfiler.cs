/*
 * Sums integer times per category in an 11-slot array through AddElapsed, indexed by the Category
 * numbers. UpdateTimer counts down by frame time, and when the countdown runs out it logs every
 * slot through LogReport, zeroes the slots and restarts the countdown. Each report therefore
 * covers about ReportInterval seconds if UpdateTimer runs once per frame.
 */
using System;
using UnityEngine;

[Serializable]
public class TimeProfiler
{
    [NonSerialized]
    static public int CategoryDesign;
    float mtimeLeft;

    [NonSerialized]
    private static int OBJ_NUM = 11;
    private int[] mtimeData;

    [NonSerialized]
    public static int CategoryPattern = 1;
    [NonSerialized]
    public static int CategoryScroll = 2;
    [NonSerialized]
    public static int CategoryUi = 3;
    [NonSerialized]
    public static int CategoryPlayer = 4;
    [NonSerialized]
    public static int CategoryNpc = 5;
    [NonSerialized]
    public static int CategoryDynamic = 6;
    [NonSerialized]
    public static int CategoryStatic = 7;
    [NonSerialized]
    public static int CategoryCamera = 8;
    [NonSerialized]
    public static int CategoryParticle = 9;
    [NonSerialized]
    public static int CategoryScene = 10;

    [NonSerialized]
    public static float ReportInterval=1.0f;

    public TimeProfiler()
    {
        int tempData = 0;
        mtimeData = new int[OBJ_NUM];
        for (int i = 0; i < OBJ_NUM; i++)
            mtimeData[i] = tempData;

        // ReportInterval is read only here and at each reset, so a change to it takes effect at
        // the next construction or reset.
        mtimeLeft = ReportInterval;
    }

    public virtual void AddElapsed(int i, int time)
    {
        // An index outside 0..10 throws IndexOutOfRangeException.
        mtimeData[i] += time;
    }

    public virtual void LogReport()
    {
        // printing the Mole Profiler 
        SuperDebug.Log(0, "Design\t:" + mtimeData[CategoryDesign]);
        SuperDebug.Log(0, "Pattern\t:" + mtimeData[CategoryPattern]);
        SuperDebug.Log(0, "Scroll\t:" + mtimeData[CategoryScroll]);
        SuperDebug.Log(0, "UI\t\t:" + mtimeData[CategoryUi]);
        SuperDebug.Log(0, "Player\t:" + mtimeData[CategoryPlayer]);
        SuperDebug.Log(0, "NPC\t\t:" + mtimeData[CategoryNpc]);
        SuperDebug.Log(0, "Dynamic\t:" + mtimeData[CategoryDynamic]);
        SuperDebug.Log(0, "Static:" + mtimeData[CategoryStatic]);
        SuperDebug.Log(0, "Camera:" + mtimeData[CategoryCamera]);
        SuperDebug.Log(0, "Particle:" + mtimeData[CategoryParticle]);
        SuperDebug.Log(0, "Scene:" + mtimeData[CategoryScene]);
        SuperDebug.Log(0, "*****************************");
    }

    public virtual void UpdateTimer()
    {
        int tempData = 0;
        mtimeLeft -= Time.deltaTime;
        // The not-greater test also fires at exactly zero. For example, with an interval of 1.0
        // and 0.4 s frames, the countdown goes 0.6, 0.2, then -0.2, and the report runs on the
        // third call.
        if (!(mtimeLeft > 0))
        {
            LogReport();
            for (int i = 0; i < OBJ_NUM; i++)
                mtimeData[i] = tempData;

            // The overshoot is dropped rather than carried over, so the next period lasts a full
            // interval.
            mtimeLeft = ReportInterval;

        }
    }
}
