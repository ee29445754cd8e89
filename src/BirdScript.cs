/*
 * Drives the player bird. It loads the chosen skin and a matching collider, and parks the bird at
 * the origin until LogicScript reports that the game has started. After that, each frame it hands
 * flap input and gravity to GameEventScript.gravityControl, animates the tilt, and kills the bird
 * when it leaves the play band or hits a pipe. die reports game over to LogicScript, and plays the
 * death sound and awards coins only once per bird.
 */
using UnityEngine;

public class BirdScript : MonoBehaviour
{
    // Components
    public GameEventScript gameEvent;
    public Rigidbody2D birdRigidBody;
    public float flapStrength;
    public LogicScript logic;
    public SoundEffectsPlayer sfxplayer;
    public SoundEffectsPlayerOneShot sfxplayer_oneshot;
    public SettingsScript settings;
    /// <summary>
    /// Once-only guards for die, which can be called on many frames.
    /// </summary>
    private bool deadsfxIsPlayed, isAwarded;
    public bool birdIsAlive = true, isDead;
    public float birdGravity;
    public ShopManagerScript shop_notDestroy;
    public CircleCollider2D _collider;

    // Animation
    private float birdRotation;
    private float birdRotateSpeed;
    public float maxRotation, minRotation;
    public float rotateUpStrength;

    private void Start()
    {
        logic = GameObject.FindGameObjectWithTag("Logic").GetComponent<LogicScript>();
        settings = GameObject.FindGameObjectWithTag("Settings").GetComponent<SettingsScript>();
        _collider = GetComponent<CircleCollider2D>();
        transform.eulerAngles = Vector3.zero;

        // Load Skin
        int loadSkinID = settings.skinID;
        // Skin 0 uses the default sprite. Any other ID is shifted down by one, so skinID 3 loads
        // "Images/Skins/skin2".
        if (loadSkinID == 0)
            gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Images/Skins/default");
        else
        {
            loadSkinID--;
            string skinPath = "skin" + loadSkinID.ToString();
            gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Images/Skins/" + skinPath);
        }

        // Adjust collider
        circleColliderAdjust(settings.skinID);
    }

    void Update()
    {
        // Before the start, the bird is pinned at the origin every frame.
        if (logic.isStarted == false)
            transform.position = Vector3.zero;

        if (logic.isStarted == true)
        {
            // Flapping and the sign of gravity are handled by gravityControl, not in this script.
            gameEvent.gravityControl();
            flyRotate();
            // isFlyOut kills at ±13.5, inside the ±20 clamp below. The clamp also resets x and z
            // to 0.
            isFlyOut();
            if (transform.position.y <= -20)
                transform.position = new Vector3(0, -20, 0);
            if (transform.position.y >= 20)
                transform.position = new Vector3(0, 20, 0);
        }
    }

    /// <summary>
    /// Can be called every frame while the bird is out of range, and on each pipe contact.
    /// logic.gameOver runs on every call, but each loop sets its flag inside itself, so the death
    /// sound and coinAward run a single time.
    /// </summary>
    private void die()
    {
        birdIsAlive = false;
        logic.gameOver();
        while (deadsfxIsPlayed == false)
        {
            sfxplayer.DeadSFX();
            deadsfxIsPlayed = true;
        }

        while (isAwarded == false)
        {
            logic.coinAward();
            isAwarded = true;
        }
    }

    private void isFlyOut()
    {
        float topPipeRange = 13.5f;
        float bottomPipeRange = -13.5f;
        if (transform.position.y >= topPipeRange || transform.position.y <= bottomPipeRange)
        {
            die();
        }
    }

    /// <summary>
    /// isGoneWild 0 gives a decaying tilt and 1 a free spin; any other value leaves the rotation
    /// unchanged.
    /// </summary>
    private void flyRotate()
    {
        // Normal Mode
        if (settings.isGoneWild == 0)
        {
            // Control Bird Rotation
            float currentRotation = transform.eulerAngles.z;

            // Jump
            if (Input.GetKeyDown(KeyCode.Space) && birdIsAlive == true)
            {
                birdRotateSpeed = rotateUpStrength;
            }
            // Minus
            birdRotateSpeed -= Time.deltaTime * 300;

            // Rotate
            transform.Rotate(transform.eulerAngles.x, transform.eulerAngles.y,
             (birdRotateSpeed) * Time.deltaTime);

            // Set the limit between the UP and Down
            if (currentRotation < 180 && currentRotation > maxRotation)
            {
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, maxRotation - 1);
            }
            if (currentRotation > 180 && currentRotation < minRotation)
            {
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, minRotation + 1);
            }
        }

        // Wild Mode
        if (settings.isGoneWild == 1)
        {
            // Jump
            if (Input.GetKeyDown(KeyCode.Space) && birdIsAlive == true)
            {
                // There is no decay in this mode, so after the first flap the bird keeps spinning
                // at 1000 degrees per second.
                birdRotateSpeed = 1000f;
            }
            // Rotate
            transform.Rotate(transform.eulerAngles.x, transform.eulerAngles.y,
             (birdRotateSpeed) * Time.deltaTime);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Collision with pipes
        if (collision.gameObject.name == "Top Pipe")
        {
            die();
        }
        if (collision.gameObject.name == "Bottom Pipe")
        {
            die();
        }
    }

    private void OnTriggerEnter2D(Collider2D trigger)
    {
        if (trigger.gameObject.name == "Middle")
        {
            // Only the sound plays here; this method does not change the score.
            sfxplayer_oneshot.ScoredSFX();
        }
    }

    private void circleColliderAdjust(int _skinID)
    {
        // Uses the unshifted skinID. IDs outside 0–5 keep the prefab's collider.
        switch (_skinID)
        {
            // Classic
            case 0:
                _collider.offset = new Vector2(0.3f, -0.05f);
                _collider.radius = 1.73f;
                break;
            // DotGears
            case 1:
                _collider.offset = new Vector2(0, 0);
                _collider.radius = 1.5f;
                break;
            // Rick
            case 2:
                _collider.offset = new Vector2(-0.12f, -0.51f);
                _collider.radius = 1.47f;
                break;
            // Kun Kun
            case 3:
                _collider.offset = new Vector2(0.05f, -0.58f);
                _collider.radius = 1.71f;
                break;
            // Senpai
            case 4:
                _collider.offset = new Vector2(0.11f, -0.25f);
                _collider.radius = 1.67f;
                break;
            // Senpai UP
            case 5:
                _collider.offset = new Vector2(0.11f, -0.25f);
                _collider.radius = 1.67f;
                break;
        }
    }
}
