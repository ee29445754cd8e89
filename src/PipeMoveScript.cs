/*
 * Slides each spawned pipe leftward once the run has started, at a speed GameEventScript derives
 * from this pipe's default speed, freezes it while the bird is dead, and removes it after it
 * passes the left boundary.
 */
using UnityEngine;

public class PipeMoveScript : MonoBehaviour
{
    public int defaultPipeMoveSpeed;
    public BirdScript bird;
    public LogicScript logic;
    public GameEventScript gameEvent;
    float pipeDeadZone = -40;

    // Start is called before the first frame update
    void Start()
    {
        bird = GameObject.FindGameObjectWithTag("Bird").GetComponent<BirdScript>();
        logic = GameObject.FindGameObjectWithTag("Logic").GetComponent<LogicScript>();
        gameEvent = GameObject.FindGameObjectWithTag("Game Event").GetComponent<GameEventScript>();
    }

    // Update is called once per frame
    void Update()
    {
        if (logic.isStarted)
        {
            if (bird.birdIsAlive)
            {
                // Multiplying by Time.deltaTime makes the speed units per second, independent of
                // frame rate.
                transform.position = transform.position + (Vector3.left * gameEvent.pipeMoveSpeedControl(defaultPipeMoveSpeed)) * Time.deltaTime;
            }

            destroyPipe();
        }
    }

    void destroyPipe()
    {
        if (transform.position.x <= pipeDeadZone)
        {
            Destroy(gameObject);
        }
    }
}
