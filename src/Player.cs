/*
 * Moves the player sideways from input and jumps it with a physics force only while it touches
 * Ground. It flips the sprite and sets walk animation by direction, and counts Coins on the score
 * text. Escape toggles a pause panel by setting the time scale. Falling below y -6 reloads the
 * current scene, and touching a Flag loads the next build index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    int CurrentLevel;
    private float horizontal;
    public float JumpForce;
    private bool onGround = true;
    public float speed;
    private int score = 0;
    public Image pauseMenu;
    /// <summary>
    /// Odd means the next Escape opens the pause panel, even means it closes it.
    /// </summary>
    int pauseMenuCounter = 1;

    Rigidbody2D rb; //2d version of rigidbody
    SpriteRenderer sprite;
    Animator animator;

    public Text scoreText;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        sprite = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
        CurrentLevel = SceneManager.GetActiveScene().buildIndex;
        // Resets the time scale, which stays at 0 if a scene was left while paused.
        Time.timeScale = 1;

    }

    // Update is called once per frame
    void Update()
    {
        horizontal = Input.GetAxis("Horizontal");
        // Scaled by deltaTime, so at time scale 0 the player stops moving while Escape is still
        // read.
        transform.position = transform.position + new Vector3(horizontal * speed * Time.deltaTime, 0, 0); //Horizontal

        // onGround turns false only when contact with Ground ends, so there is no second jump in
        // mid-air.
        if (Input.GetKeyDown(KeyCode.Space) && onGround)//Jump to space bar
        {
            rb.AddForce(new Vector2(0, JumpForce)); //adding force up for our character
            animator.SetTrigger("Jump");
        }
        if (horizontal > 0f) //if horizontal is > 0, character looks to the right, if < 0 to the left
        {
            sprite.flipX = false; //change the rotation of our character to the right
        }
        else if (horizontal < 0f)
        {
            sprite.flipX = true; //flip our character to the left
        }

        if (horizontal != 0f)
        {
            animator.SetBool("isWalk", true);
        }
        else
        {
            animator.SetBool("isWalk", false);
        }
        // Falling below y -6 reloads the current level.
        if (this.transform.position.y < -6f)
        {
            Restart();
        }
        // The else-if makes sure that one Escape press toggles the panel only once.
        if (Input.GetKeyDown(KeyCode.Escape) && pauseMenuCounter % 2 == 1)
        {
            pauseMenu.gameObject.SetActive(true);
            Time.timeScale = 0;
            pauseMenuCounter++;
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && pauseMenuCounter % 2 == 0)
        {
            pauseMenu.gameObject.SetActive(false);
            Time.timeScale = 1;
            pauseMenuCounter++;
        }
    }


    /// <summary>
    /// Ground contact turns jumping back on.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            onGround = true;
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            onGround = false;

        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Flag")
        {
            // Example: from build index 2 a Flag loads index 3.
            SceneManager.LoadScene(CurrentLevel + 1);
        }
        if (collision.gameObject.tag == "Coins")
        {
            Destroy(collision.gameObject);
            score = score + 1;
            Debug.Log("Score = " + score.ToString());
            // Shown as "x" plus the count, e.g. "x3".
            scoreText.text = "x" + score.ToString();


        }
    }
    public void Restart()
    {
        SceneManager.LoadScene(CurrentLevel);
    }
    public void GoBack()
    {
        SceneManager.LoadScene(0);

    }
    public void CloseMenu()
    {
        pauseMenu.gameObject.SetActive(false);
        Time.timeScale = 1;
        // Advances the counter like Escape does, so the next Escape opens the panel again.
        pauseMenuCounter++;
    }
}
