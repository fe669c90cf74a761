/*
 * Flies an ordinary bird sideways and handles the click that kills it. Each kill adds points by
 * tag through the scene's spawnManager: Blue 1, Yellow 2, and Orange 10 plus 2 seconds on the
 * timer, a green pulse of the timer text and a chance at a power-up button. Every click plays the
 * death animation, blocks further clicks and destroys the bird 7 seconds later. Flying past x = 30
 * or x = -30 destroys it at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
// Contains all the data for the crow bird 
public class CrowMove : MonoBehaviour
{
    private float flightSpeed = 10f;
    private Rigidbody2D rb;
    private Animator animator;
    public bool isClickable;
    spawnManager mySpawnManager;

    // Determines bird flight left or right
    public bool fliesRight;
    float givePowerUp;
    private bool timerIncreased = false;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        mySpawnManager = FindObjectOfType<spawnManager>();
        isClickable = true;
    }

    void FixedUpdate()
    {

        // Force is added on every physics step, so speed keeps growing unless the body's drag
        // limits it.
        if (fliesRight)
        {
            rb.AddForce(Vector2.right * flightSpeed);
        }
        else if (!fliesRight)
        {
            rb.AddForce(-Vector2.right * flightSpeed);

        }

        // Destroys bird when exiting edge of screen
        if (this.gameObject.transform.position.x > 30 || this.gameObject.transform.position.x < -30)
        {
            Destroy(gameObject);
        }
        // Once the shared timer reads exactly 0, the bird no longer responds to clicks.
        if(mySpawnManager.timeLeft == 0){
            isClickable = false;
        }



    }

    // Clicking and destroying bird
    void OnMouseDown()
    {
        if (isClickable)
        {
            // A bird with none of the three tags scores nothing but still dies.
            if (gameObject.CompareTag("Blue"))
            {
                    mySpawnManager.newScore += 1;
                    mySpawnManager.finalScore += 1; // Adding to final score variable 
            }
            // Yellow Birds give 2 Points
            else if (gameObject.CompareTag("Yellow"))
            {
                    mySpawnManager.newScore += 2;
                    mySpawnManager.finalScore += 2;
            }
            else if (gameObject.CompareTag("Orange"))
            {
        
                // The int overload returns 1 to 12, so values 1, 2 and 3 each reveal one power-up
                // button. That gives a 3 in 12 chance, one in four, of a power-up per orange kill.
                givePowerUp = Random.Range(1, 13);

                if (givePowerUp == 1)
                {
                    mySpawnManager.slowDownTimerButton.SetActive(true);
                }
                if (givePowerUp == 2)
                {
                   mySpawnManager.bigBirdButton.SetActive(true);
                }
                if (givePowerUp == 3)
                {
                    mySpawnManager.wipeBirdsButton.SetActive(true);
                }
                mySpawnManager.newScore += 10;
                mySpawnManager.finalScore += 10;
                mySpawnManager.timeLeft += 2f;
                StartCoroutine(PulseGreenOnce());
            }
            // Death clears isClickable at once, so a second click during the 7-second death
            // animation scores nothing.
            StartCoroutine(Death());
        }
    }
    

    IEnumerator Death()
    {
        animator.SetTrigger("BirdDie");
        isClickable = false;
        yield return new WaitForSeconds(7f);
        Destroy(gameObject);


    }

    IEnumerator PulseGreenOnce()
    {
        // The flag limits the pulse to once per bird. Each leg lasts 1 s, so the pulse ends after
        // 2 s, well inside the 7 s before Death destroys the bird and its coroutines.
        if (!timerIncreased)
        {
        timerIncreased = true;
        
        float duration = 1f;

        float elapsedTime = 0f;

        Color originalColor = mySpawnManager.timerText.color;
        Color targetGreenColor = Color.green;

        // Lerp to green.
        while (elapsedTime < duration)
        {
            float t = elapsedTime / duration;
            mySpawnManager.timerText.color = Color.Lerp(originalColor, targetGreenColor, t);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        // Lerp back to white.
        elapsedTime = 0f;
        Color targetWhiteColor = Color.white;

        while (elapsedTime < duration)
        {
            float t = elapsedTime / duration;
            mySpawnManager.timerText.color = Color.Lerp(targetGreenColor, targetWhiteColor, t);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        // Ensure the color is set back to the original.
        mySpawnManager.timerText.color = originalColor;
        }
        
    }

    
}
