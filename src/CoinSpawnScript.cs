/*
 * Spawns coin prefabs on the interval GameEventScript gives pipes, with a 40% chance per interval.
 * Each coin appears at a random height within coinHeightOffset of this object.
 */
using UnityEngine;

public class CoinSpawnScript : MonoBehaviour
{
    // Components
    public GameObject coin;
    public BirdScript bird;
    public LogicScript logic;
    public GameEventScript gameEvent;
    public PipeSpawnScript pipeSpawner;

    // For generate position
    public float coinHeightOffset = 15;
    public float coinSpawnSpin;
    private float timer = 0;

    void Update()
    {
        // For a random spawn rate
        float k = Random.value;
        // varChange lies in 0.87–1.13 and is redrawn every frame, so the threshold the timer is
        // compared against jitters; k = 0.5 gives exactly 1.
        float varChange = 1 + Lerp(-0.13f, 0.13f, k);

        if (logic.isStarted == true)
        {
            // pipeSpawnRateControl ignores its argument once the speed-up score is reached, so the
            // jitter only matters before then.
            if (timer < gameEvent.pipeSpawnRateControl(pipeSpawner.defaultSpawnRate * varChange))
            {
                timer += Time.deltaTime;
            }
            else
            {
                coinSpawnSpin = Random.value;
                // Random.value lies in 0–1, so about 40% of intervals produce a coin; the timer
                // resets either way.
                if (coinSpawnSpin >= 0.6f)
                {
                    spawnCoin();
                }
                timer = 0;
            }
        }
    }

    private void spawnCoin()
    {
        float lowestPoint = transform.position.y - coinHeightOffset;
        float highestPoint = transform.position.y + coinHeightOffset;
        Vector3 generatePosition = new Vector3(transform.position.x, Random.Range(lowestPoint, highestPoint), transform.position.z);
        if (bird.birdIsAlive == true)
        {
            Instantiate(coin, generatePosition, transform.rotation);
        }
    }

    //Linear Interpolation
    private float Lerp(float lowerBound, float upperBound, float weight)
    {
        // For example, Lerp(-0.13, 0.13, 0.25) = -0.065.
        return lowerBound + ((upperBound - lowerBound) * weight);
    }
}
