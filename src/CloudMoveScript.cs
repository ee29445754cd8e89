/*
 * Moves a spawned cloud left at a random speed and scale, both picked once in Start. It moves only
 * while the game has started and the bird lives, and is destroyed once it passes x = -40.
 */
using UnityEngine;

public class CloudMoveScript : MonoBehaviour
{
    // Components
    public BirdScript bird;
    private float cloudDeadZone = -40;
    public LogicScript logic;
    public float minCloudMoveSpeed, maxCloudMoveSpeed;
    private float cloudMoveSpeed;
    public float minCloudSize, maxCloudSize;
    private float cloudSize;

    private void Start()
    {
        bird = GameObject.FindGameObjectWithTag("Bird").GetComponent<BirdScript>();
        logic = GameObject.FindGameObjectWithTag("Logic").GetComponent<LogicScript>();
        cloudSize = Random.Range(minCloudSize, maxCloudSize);
        cloudMoveSpeed = Random.Range(minCloudMoveSpeed, maxCloudMoveSpeed);
        transform.localScale = new Vector3(cloudSize, cloudSize, cloudSize);
        // Keeps x and y but sets z to 1.
        transform.position = new Vector3(transform.position.x, transform.position.y, 1);
    }

    void Update()
    {
        if (logic.isStarted == true)
        {
            if (bird.birdIsAlive == true)
            {
                transform.position += Vector3.left * cloudMoveSpeed * Time.deltaTime;
            }
            // Still runs after the bird dies. Clouds stop moving then, so only those already past
            // the line are removed.
            destroyDeadCloud();
        }
    }

    private void destroyDeadCloud()
    {
        if (transform.position.x <= cloudDeadZone)
        {
            Destroy(gameObject);
        }
    }
}
