/*
 * Spawns cloud prefabs at this object's x, at a random height within cloudHeightOffset of it.
 * Three spawn at Start, then one more each time the timer reaches spawnRate while the game runs
 * and the bird lives.
 */
using UnityEngine;

public class CloudSpawnScript : MonoBehaviour
{
    // Components
    public GameObject cloud;
    public BirdScript bird;
    /// <summary>
    /// Unlike bird, this is not looked up in Start, so it must be assigned in the Inspector.
    /// </summary>
    public LogicScript logic;

    // Others
    public float spawnRate = 6;
    private float timer = 0;
    public float cloudHeightOffset = 6;

    private void Start()
    {
        bird = GameObject.FindGameObjectWithTag("Bird").GetComponent<BirdScript>();
        spawnCloud();
        spawnCloud();
        spawnCloud();
    }

    void Update()
    {
        if (logic.isStarted == true)
        {
            if (timer < spawnRate)
            {
                timer += Time.deltaTime;
            }
            else
            {
                // The timer resets even when spawnCloud skips because the bird is dead, and any
                // time beyond spawnRate is dropped.
                spawnCloud();
                timer = 0;
            }
        }
    }

    private void spawnCloud()
    {
        float lowestPoint = transform.position.y - cloudHeightOffset;
        float highestPoint = transform.position.y + cloudHeightOffset;
        Vector3 generatePosition = new Vector3(transform.position.x, Random.Range(lowestPoint, highestPoint), transform.position.z);
        if (bird.birdIsAlive == true)
        {
            Instantiate(cloud, generatePosition, transform.rotation);
        }
    }
}
