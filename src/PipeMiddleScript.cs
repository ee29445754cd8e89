using UnityEngine;

/// <summary>
/// Score up
/// </summary>
public class PipeMiddleScript : MonoBehaviour {
    public LogicScript logic;
    public int scoreIncrement;

    // Start is called before the first frame update
    void Start()
    {
        logic = GameObject.FindGameObjectWithTag("Logic").GetComponent<LogicScript>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Any collider entering this trigger adds score, so only the bird should be able to reach it.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        logic.addScore(scoreIncrement);
    }
}
