/*
 * Runs a timed round of crow waves: Start picks a spawn schedule from difficulty, resets both
 * scores, and starts the countdown and the boss-wave coroutine. FixedUpdate counts timeLeft down,
 * and at zero it freezes time with a timeScale of 0 and swaps the play UI for gameOverUI. Update
 * copies newScore and finalScore to their texts every frame. The spawn methods are called by name
 * through InvokeRepeating, so renaming them stops spawning without a compile error. The public
 * coroutines are power-ups that must be run with StartCoroutine, and they share Time.timeScale and
 * the crow templates with the rest of the class.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class spawnManager : MonoBehaviour
{
    [Header("Game Objects:")]
    public GameObject leftCrow;
    public GameObject rightCrow;
    public GameObject goldLeftCrow;
    public GameObject goldRightCrow;
    public GameObject orangeLeftCrow;
    public GameObject orangeRightCrow;
    public GameObject RedLeftCrow;
    public GameObject RedRightCrow;
    public GameObject leftShadow;
    public GameObject rightShadow;

    /// <summary>
    /// Spawn heights are drawn between minSpawnHeight and maxSpawnHeight. spawnPosition is the
    /// horizontal distance from centre where crows appear, mirrored left and right with small
    /// offsets per colour.
    /// </summary>
    private float maxSpawnHeight = 4f;
    private float minSpawnHeight = -6f;
    private float spawnPosition = 22f;
    /// <summary>
    /// Scales that BigBird writes into the crow templates: bigbird while it runs, smallBird
    /// afterwards.
    /// </summary>
    private Vector2 bigbird = new Vector2(1f,1f);
    private Vector2 smallBird = new Vector2(0.4f,0.4f);

    [Header("Spawn Points")]
    private Vector2 leftSpawnPosition;
    private Vector2 rightSpawnPosition;

    [Header("Text + Score UI")]
    public TextMeshProUGUI scoreText;
    public float newScore;
    public TextMeshProUGUI scoreFInalText;
    public float finalScore;
    public float timeLeft;
    public bool timerOn;
    public TextMeshProUGUI timerText;

    /// <summary>
    /// Handle of the running PulseRed coroutine, or null; UpdateTimer checks it so only one pulse
    /// runs at a time.
    /// </summary>
    private Coroutine pulseCoroutine;

    [Header("UI")]
    public GameObject gameOverUI;
    public GameObject timerUI;
    public GameObject scoreUI;
    public GameObject pauseButton;
    
    public GameObject bossHealthUI;

    public Image healthBar;
    [Header("PowerUps")]
    public GameObject slowDownTimerButton;
    public GameObject bigBirdButton;
    public GameObject wipeBirdsButton;


    /// <summary>
    /// Selects the spawn schedule in Start: 1 is easy, 2 medium and 3 hard; any other value starts
    /// no repeating spawns, leaving only the boss wave.
    /// </summary>
    public int difficulty;
    public int endlessDifficulty;
    
    private void Start()
    {
        
        //method depending on what number you chose in the main menu
        if (difficulty == 1)
        {
            EasyMode();
            
        }
        else if (difficulty == 2)
        {
            MediumMode();
        }
        else if (difficulty == 3)
        {
            HardMode();
        }

        leftCrow.GetComponent<CrowMove>();



        newScore = 0;
        finalScore = 0;
        

        timerOn = true; 
        // gameOverUI is hidden here and shown again only by FixedUpdate when the countdown reaches
        // zero.
        gameOverUI.SetActive(false);

        StartCoroutine(SpawnRedCrow());



    }
   

    private void Update()
    {
        UpdateScore();

    }

    void FixedUpdate()
    {
        //updates timer
        if (timerOn)
        {
            if (timeLeft > 0)
            {
                // Inside FixedUpdate, Time.deltaTime gives the fixed step scaled by timeScale, so
                // slowTimeDown's 0.4 also slows the countdown.
                timeLeft -= Time.deltaTime;
            }
            else
            {
                timeLeft = 0;
                // A timeScale of 0 halts FixedUpdate calls and scaled waits, so the countdown and
                // the boss wave stop with it.
                Time.timeScale = 0;
                timerOn = false;
                gameOverUI.SetActive(true);
                
                timerUI.SetActive(false);
                scoreUI.SetActive(false);
                pauseButton.SetActive(false);

            }

        }
        UpdateTimer(timeLeft);
    }


    public void UpdateScore()
    {
        //updates score
        scoreText.text = newScore.ToString();
        // Both texts are rewritten every frame from the float fields, so any change to newScore or
        // finalScore shows on the next Update.
        scoreFInalText.text = finalScore.ToString();

    }

    void SpawnCrow()
    {
      //Spawns in the normal crows
        float leftHeight = Random.Range(minSpawnHeight, maxSpawnHeight);
        // Left crows start at x = -23, one unit beyond the mirror of the right side at x = 22, and
        // each side gets its own random height between -6 and 4.
        leftSpawnPosition = new Vector2(-spawnPosition - 1f, leftHeight);
        Instantiate(leftCrow, leftSpawnPosition, leftCrow.transform.rotation);

        float rightHeight = Random.Range(minSpawnHeight, maxSpawnHeight);
        rightSpawnPosition = new Vector2(spawnPosition, rightHeight);
        Instantiate(rightCrow, rightSpawnPosition, rightCrow.transform.rotation);

    }
    void SpawnGoldCrow()
    {
       //spawns in the golds
        float rightHeight = Random.Range(minSpawnHeight, maxSpawnHeight);
        rightSpawnPosition = new Vector2(spawnPosition, rightHeight);
        Instantiate(goldRightCrow, rightSpawnPosition, goldRightCrow.transform.rotation);

        float leftHeight = Random.Range(minSpawnHeight, maxSpawnHeight);
        leftSpawnPosition = new Vector2(-spawnPosition - 1f, leftHeight);
        Instantiate(goldLeftCrow, leftSpawnPosition, goldLeftCrow.transform.rotation);
    }

    void SpawnOrangeCrow()
    {
        float leftHeight = Random.Range(minSpawnHeight, maxSpawnHeight);
        leftSpawnPosition = new Vector2(-spawnPosition, leftHeight);
        Instantiate(orangeLeftCrow, leftSpawnPosition, goldLeftCrow.transform.rotation);

        float rightHeight = Random.Range(minSpawnHeight, maxSpawnHeight);
        rightSpawnPosition = new Vector2(spawnPosition + 2f, rightHeight);
        Instantiate(orangeRightCrow, rightSpawnPosition, goldRightCrow.transform.rotation);
    }


    /// <summary>
    /// Boss timeline in scaled time: a wait of 15 to 24 seconds (the int overload excludes 25),
    /// then the right shadow, 14 seconds, the left shadow, 12 seconds, and finally the health bar
    /// and the red boss at (20, -1), so the boss arrives 41 to 50 seconds in. It runs once per
    /// Start.
    /// </summary>
    IEnumerator SpawnRedCrow()
    {
        //boss wave
        yield return new WaitForSeconds(UnityEngine.Random.Range(15, 25));

        float Height = -1f;

        leftSpawnPosition = new Vector2(-spawnPosition, Height);
        rightSpawnPosition = new Vector2(spawnPosition, Height);

        Instantiate(rightShadow, new Vector2(15,.03f), rightShadow.transform.rotation);

        yield return new WaitForSeconds(14);

        Instantiate(leftShadow, new Vector2(-17, 1.43f), leftShadow.transform.rotation);

        yield return new WaitForSeconds(12);


        bossHealthUI.SetActive(true);
        
        Instantiate(RedRightCrow, new Vector2(20,Height), RedRightCrow.transform.rotation);

    }

    public void UpdateTimer(float currentTime)
    {
        // Adding one second makes the display round up: 59.3 left shows 01 : 00 and 0.4 left shows
        // 00 : 01.
        currentTime += 1;
        float minutes = Mathf.FloorToInt(currentTime / 60);
        float seconds = Mathf.FloorToInt(currentTime % 60);

        timerText.text = string.Format("{0:00} : {1:00}", minutes, seconds);

        // Pulsing starts once under 9 seconds remain (10 after the added second). pulseCoroutine
        // stops it from being started again each step, and leaving that range resets the colour to
        // white.
        if (currentTime < 10)
        {
            if (pulseCoroutine == null)
            {
                pulseCoroutine = StartCoroutine(PulseRed());
            }
        }
        else
        {
            timerText.color = Color.white;
            if (pulseCoroutine != null)
            {
                StopCoroutine(pulseCoroutine);
                pulseCoroutine = null;
            }
        }
    }
    

    //Difficulties
    public void EasyMode()
    {
        // InvokeRepeating takes a name, a first delay and an interval: a pair of normal crows at
        // once and then every 2 s, gold pairs from 7 s every 4 s, and orange pairs from 8 s every
        // 11 s. Medium and hard follow the same pattern with other timings.
        InvokeRepeating("SpawnCrow", 0, 2f);
        InvokeRepeating("SpawnGoldCrow", 7f, 4f);
        InvokeRepeating("SpawnOrangeCrow", 8f, 11f);
    }

    public void MediumMode()
    {
        InvokeRepeating("SpawnCrow", 0, 1.5f);
        InvokeRepeating("SpawnGoldCrow", 5f, 3f);
        InvokeRepeating("SpawnOrangeCrow", 8f, 10f);
    }

    public void HardMode()
    {

        InvokeRepeating("SpawnCrow", 0, 0.9f);
        InvokeRepeating("SpawnGoldCrow", 6f, 2f);
        InvokeRepeating("SpawnOrangeCrow", 8f, 8f);
    }

    

    //power ups
    public IEnumerator slowTimeDown()
    {
        
        Time.timeScale = 0.4f;
        // A realtime wait keeps the slow-down at five real seconds even though scaled time runs at
        // 0.4.
        yield return new WaitForSecondsRealtime(5f);

        // A pause or the game over that froze time meanwhile keeps it frozen.
        if (Time.timeScale > 0)
        {
            Time.timeScale = 1;
        }
        

    }
    
    /// <summary>
    /// Changes the scale of the six spawn templates, not of crows already in the scene. Instantiate
    /// copies the template's scale, so only crows spawned during the 8 real seconds come out at
    /// full size, and later ones return to 0.4.
    /// </summary>
    public IEnumerator BigBird()
    {  
        // Scales the sizes of the birds


        leftCrow.transform.localScale = bigbird;
        rightCrow.transform.localScale = bigbird;
        goldLeftCrow.transform.localScale = bigbird;
        goldRightCrow.transform.localScale = bigbird;
        orangeLeftCrow.transform.localScale = bigbird;
        orangeRightCrow.transform.localScale = bigbird;

        yield return new WaitForSecondsRealtime(8f);

        leftCrow.transform.localScale = smallBird;
        rightCrow.transform.localScale = smallBird;
        goldLeftCrow.transform.localScale = smallBird;
        goldRightCrow.transform.localScale = smallBird;
        orangeLeftCrow.transform.localScale = smallBird;
        orangeRightCrow.transform.localScale = smallBird;
        
    }

    public IEnumerator WipeBirds()
    {
        // The three tags are gathered once at the start, so crows spawned while the wipe runs are
        // not included.
        GameObject[] blueCrowObjects = GameObject.FindGameObjectsWithTag("Blue");
        GameObject[] yellowCrowObjects = GameObject.FindGameObjectsWithTag("Yellow");
        GameObject[] orangeCrowObjects = GameObject.FindGameObjectsWithTag("Orange");
        

        List<GameObject> crowObjectsList = new List<GameObject>();

      
        crowObjectsList.AddRange(blueCrowObjects);
        crowObjectsList.AddRange(yellowCrowObjects);
        crowObjectsList.AddRange(orangeCrowObjects);


        // One bird is destroyed per frame, and 2 points are added to both scores after each
        // frame's pause; wiping 5 birds adds 10 over 5 frames.
        foreach (GameObject bird in crowObjectsList)
        {
            Destroy(bird);
            yield return null;

            newScore += 2;
            finalScore += 2;

        }

    }

    private IEnumerator PulseRed() //heartbeat effect when timer is red
    {
        float duration = 1f;
        float elapsedTime = 0f;

        while (true)
        {
            // PingPong turns elapsed time into 0→1→0 over two seconds, fading the timer text from
            // white to red and back. It loops until UpdateTimer stops it.
            float t = Mathf.PingPong(elapsedTime / duration, 1f);
            timerText.color = Color.Lerp(Color.white, Color.red, t);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
    }
    

}
