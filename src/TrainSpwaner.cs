/*
 * Spawns moving vehicles on a repeating random timer. Up to spawnRange instances are created and
 * kept in Trains, after which spawns reuse them round-robin. Each spawn sets a random speed,
 * places the vehicle 6 units from the spawner along the side chosen by rotation, copies the
 * spawner's rotation, links itself to the vehicle and schedules the next spawn. Calling SpawnTrain
 * once starts the chain; StopSpawnTrain ends it.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrainSpwaner : MonoBehaviour 
{

    public List<GameObject> Trains = new List<GameObject>();
    public GameObject train;
    private GameObject newtrain;

    public float spawnRateMin;
    public float SpawnRateMax;
    public float SpawnRate;

    public float MinCarSpeed = 4;
    public float MaxCarSpeed = 6;

    public TargetWalker Car;
    public CrossingControl CC;
    public GameObject EnemyCarsContainer;

    public int rotation = 90;

    public int spawnRange;
    public int spawnCounter;

    private void Awake()
    {
        // Fixes the pool at two vehicles, overriding any inspector value.
        spawnRange = 2;
    }


    public void SpawnTrain()
    {
        if (spawnCounter < spawnRange)
        {
            newtrain = Instantiate(train, EnemyCarsContainer.transform, true);
            Trains.Add(newtrain);
        }
        else
        {
            // Past the pool size the counter wraps: spawn 2 reuses index 0 and spawn 3 reuses
            // index 1.
            newtrain = Trains[spawnCounter % spawnRange];
        }

        newtrain.GetComponent<EnemyCarControl>().speed = Random.Range(MinCarSpeed, MaxCarSpeed);

        // Default offset; it is kept for rotation values other than 90, -90, 0 and 180.
        newtrain.transform.position = transform.position + new Vector3(6, 0, 0);
        newtrain.transform.eulerAngles = transform.eulerAngles;
        if (rotation == 90)
        {
            newtrain.transform.position = transform.position + new Vector3(6, 0, 0);
        }
        else if (rotation == -90)
        {
            newtrain.transform.position = transform.position - new Vector3(6, 0, 0);
        }
        else if (rotation == 0)
        {
            newtrain.transform.position = transform.position - new Vector3(0, 6, 0);
        }
        else if (rotation == 180)
        {
            newtrain.transform.position = transform.position + new Vector3(0, 6, 0);
        }

        newtrain.GetComponent<EnemyCarControl>().TS = this;

        newtrain.SetActive(true);
        spawnCounter++;

        SpawnRate = Random.Range(spawnRateMin, SpawnRateMax);
        // Invoke finds the method by name, and each spawn schedules the next one, giving a delay
        // between spawnRateMin and SpawnRateMax.
        Invoke("SpawnTrain", SpawnRate);
    }


    public void StopSpawnTrain()
    {
        // CancelInvoke without arguments cancels every pending Invoke on this behaviour.
        CancelInvoke();
    }



    // Use this for initialization
    void Start()
    {
        
    }

}
