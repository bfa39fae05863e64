/*
 * Takes a snapshot of Unity's Time values each time Execute runs, so readers see the same numbers
 * until the next call; timeScale reads and writes Time.timeScale directly.
 */
using UnityEngine;

public class UnityTimeService : ITimeService
{
    public float time { get; private set; }
    public float deltaTime { get; private set; }
    public int frameCount { get; private set; }
    public float fixedDeltaTime { get; private set; }
    public float unscaledDeltaTime { get; private set; }

    public float timeScale{
        get {return Time.timeScale;}
        set { Time.timeScale = value;}
    }

    public void Initialize()
    {

    }

    public void Execute()
    {
        this.time = Time.time;
        this.deltaTime = Time.deltaTime;
        this.frameCount = Time.frameCount;
        this.unscaledDeltaTime = Time.unscaledDeltaTime;
        this.fixedDeltaTime = Time.fixedDeltaTime;
    }
}
