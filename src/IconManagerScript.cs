/*
 * Shows one of two gravity icons to match GameEventScript.isGravityUp once LogicScript reports
 * that the game has started. Both are hidden at Start, so neither appears before then.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconManagerScript : MonoBehaviour
{
    public LogicScript logic;
    public GameEventScript gameEvent;
    public GameObject gravity_up, gravity_down;

    void Start()
    {
        gravity_up.SetActive(false);
        gravity_down.SetActive(false);
    }

    void Update()
    {
        gravityIconControl();
    }

    private void gravityIconControl()
    {
        if (logic.isStarted == true)
        {
            // After the start, exactly one of the two icons is active on each frame.
            if (gameEvent.isGravityUp == true)
            {
                gravity_up.SetActive(true);
                gravity_down.SetActive(false);
            }
            else if (gameEvent.isGravityUp == false)
            {
                gravity_up.SetActive(false);
                gravity_down.SetActive(true);
            }
        }
    }
}
