using UnityEngine;

/// <summary>
/// A coin scrolls at the same score-dependent speed as the pipes (base 10) and is removed when it
/// overlaps a pipe, is collected, or passes x = -40.
/// </summary>
public class CoinScript : MonoBehaviour
{
    // Components
    public BirdScript bird;
    public LogicScript logic;
    public GameEventScript gameEvent;
    private float coinDeadZone = -40;

    private void Start()
    {
        bird = GameObject.FindGameObjectWithTag("Bird").GetComponent<BirdScript>();
        logic = GameObject.FindGameObjectWithTag("Logic").GetComponent<LogicScript>();
        gameEvent = GameObject.FindGameObjectWithTag("Game Event").GetComponent<GameEventScript>();
        gameObject.SetActive(true);
    }

    void Update()
    {
        if (logic.isStarted == true)
        {
            if (bird.birdIsAlive == true)
            {
                // pipeMoveSpeedControl also updates the speed-up notice, so every coin refreshes
                // that UI each frame.
                transform.position += Vector3.left * gameEvent.pipeMoveSpeedControl(10) * Time.deltaTime;
            }
            destroyDeadCoin();
        }
    }

    void FixedUpdate()
    {
        // Create a line between the pipe length before the coin spawn
        Vector2 start = new Vector2(transform.position.x - 2.5f, transform.position.y);
        Vector2 end = new Vector2(transform.position.x + 2.5f, transform.position.y);
        RaycastHit2D hit = Physics2D.Linecast(start, end);
        Debug.DrawLine(start, end, Color.red);

        // Check to see if there is the pipe in the line, if there is, destroy the coin
        if (hit.collider != null)
        {
            if (hit.collider.name == "Top Pipe" || hit.collider.name == "Bottom Pipe")
            {
                Destroy(gameObject);
            }
        }
    }

    private void destroyDeadCoin()
    {
        if (transform.position.x <= coinDeadZone)
        {
            Destroy(gameObject);
        }
    }

    // To detact if the player touch the coin
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (bird.birdIsAlive == true && collision.gameObject.name == "Bird")
        {
            // Deactivating the coin stops a second trigger in the same frame from counting it
            // twice.
            gameObject.SetActive(false);
            Destroy(gameObject);
            addCoin();
            logic.coinEarned++;
        }
    }

    // Add to total coin amount
    private void addCoin()
    {
        gameEvent.coinAmount++;
        // Saves the new running total right away so a collected coin is kept even if the run ends.
        PlayerPrefs.SetInt("coinAmount", gameEvent.coinAmount);
    }

}
