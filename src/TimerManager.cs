using UnityEngine;

public class TimerManager : MonoBehaviour
{
    public static TimerManager Instance;

    /// <summary>
    /// Seconds counted since AdController last set it.
    /// </summary>
    public float AdTimer;

    private void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        AdTimer += Time.deltaTime;
    }
}
