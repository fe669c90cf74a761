/*
 * Moves a boss bird sideways under a constant force and takes one point of health per click,
 * pulsing its size on each hit. At zero health it plays the death animation, adds 40 to both
 * scores and 10 seconds to the timer, and hides the boss health bar. Leaving the screen also
 * destroys it and hides the bar. Score, timer and health-bar state live on the scene's
 * spawnManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;
using TMPro;

public class CrowBoss : MonoBehaviour
{
    spawnManager spawnManager;
    Animator animator;
    Rigidbody2D rb;
    public TextMeshProUGUI healthLeft;
    public UnityEngine.UIElements.Image healthBar;

    // speed of bird
    public float flightSpeed;

    // Determines bird flight left or right
    public bool fliesRight;

    public float health;
    public bool isClickable;
    private Vector3 originalScale;
    

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        spawnManager = FindObjectOfType<spawnManager>();
        healthLeft = GameObject.Find("BossHealth").GetComponent<TextMeshProUGUI>();
        originalScale = transform.localScale;
        // The int overload of Random.Range excludes its upper bound, so this yields 4 or 5 and
        // health starts at 20 or 25 clicks.
        health = Random.Range(4, 6)*5;
    }

    void FixedUpdate()
    {
        if (fliesRight)
        {
            rb.AddForce(Vector2.right * flightSpeed);
        }
        else if (!fliesRight)
        {
            rb.AddForce(-Vector2.right * flightSpeed);

        }

        // Past x = 30 or x = -30 the boss is destroyed and its health bar is hidden with it.
        if (this.gameObject.transform.position.x > 30 || this.gameObject.transform.position.x < -30)
        {
            Destroy(gameObject);
            spawnManager.bossHealthUI.SetActive(false);
        }
        
        healthLeft.text = health.ToString();
        // Once the shared timer reads exactly 0, further clicks are ignored.
        if(spawnManager.timeLeft == 0){
            isClickable = false;
            
        }
    }

    void OnMouseDown()
    {
        
        if (isClickable)
        {
            Debug.Log("Clicked");
            health -= 1;
            // Health starts at a whole number and drops by exactly 1, so this equality is reached;
            // Death then clears isClickable, so later clicks cannot push health below zero.
            if(health == 0){
                Debug.Log("Die");
                StartCoroutine(Death());
                spawnManager.newScore += 40;
                spawnManager.finalScore += 40;
                spawnManager.timeLeft += 10f;
                // Removes boss health bar
                spawnManager.bossHealthUI.SetActive(false);

            }
            else
            {
                StartCoroutine(ScaleObject());
            }
            
        }

    }
    IEnumerator Death()
    {
        animator.SetTrigger("BirdDie");
        isClickable = false;

        yield return new WaitForSeconds(7f);
        Destroy(gameObject);


    }
    IEnumerator ScaleObject()
    {
        // Each hit grows the bird to 1.3 times its starting scale over 0.1 s, holds for 0.1 s,
        // then shrinks back over 0.1 s. Both legs lerp from originalScale, so overlapping pulses
        // from rapid clicks still settle at the starting size.
        float scaleDuration = 0.1f;
        float targetScaleMultiplier = 1.3f;

        // Scale up
        float elapsedTime = 0f;
        while (elapsedTime < scaleDuration)
        {
            transform.localScale = Vector3.Lerp(originalScale, originalScale * targetScaleMultiplier, elapsedTime / scaleDuration);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        transform.localScale = originalScale * targetScaleMultiplier;

        yield return new WaitForSeconds(0.1f);

        // Scale down
        elapsedTime = 0f;
        while (elapsedTime < scaleDuration)
        {
            transform.localScale = Vector3.Lerp(originalScale * targetScaleMultiplier, originalScale, elapsedTime / scaleDuration);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        transform.localScale = originalScale;

    }
}
