using UnityEngine;

public class PipeSpawnScript : MonoBehaviour
{
    public GameObject pipe;
    public BirdScript bird;
    public LogicScript logic;
    public GameEventScript gameEvent;
    public float defaultSpawnRate;
    public float heightOffset = 10;
    private float timer;

    // Start is called before the first frame update
    void Start()
    {
        bird = GameObject.FindGameObjectWithTag("Bird").GetComponent<BirdScript>();
        // One pipe is placed at load, before the player starts, so the screen is not empty.
        spawnPipe();
    }

    // Update is called once per frame
    void Update()
    {
        if (logic.isStarted)
        {
            // The interval is re-read each frame, so a change in spawn rate takes effect without
            // resetting the timer.
            if (timer < gameEvent.pipeSpawnRateControl(defaultSpawnRate))
            {
                timer += Time.deltaTime;
            }
            else
            {
                spawnPipe();
                // Reset after spawning, so the leftover time past the interval is dropped.
                timer = 0;
            }
        }
    }

    void spawnPipe()
    {
        float lowestPoint = transform.position.y - heightOffset;
        float highestPoint = transform.position.y + heightOffset;

        // Height is random within heightOffset of the spawner, e.g. y=0 and offset 10 gives -10 to
        // 10.
        Vector3 pipeDefaultSpawnPoint = new Vector3(transform.position.x, Random.Range(lowestPoint, highestPoint), transform.position.z); //Spawn position

        // Only the z angle comes from gameEvent, so pipes flip around z.
        Quaternion pipeRotation = Quaternion.Euler(new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, gameEvent.pipeRotation())); //Use this to control the pipe orientation, pipeRotation: 0 for normal pipe, 180 for gravity change

        if (bird.birdIsAlive)
        {
            Instantiate(pipe, pipeDefaultSpawnPoint, pipeRotation);
        }
    }
}
