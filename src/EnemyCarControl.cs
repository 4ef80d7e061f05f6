using UnityEngine;

/// <summary>
/// A train or car that drives along its up axis; TrainSpwaner sets its speed.
/// </summary>
public class EnemyCarControl : MonoBehaviour
{
    public float speed;
    public TrainSpwaner TS;

    void Update()
    {
        transform.position += transform.up * speed * Time.deltaTime;
    }
}
