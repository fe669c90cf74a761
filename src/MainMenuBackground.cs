/*
 * Spawns a decorative crow every 5 seconds, starting 5 seconds after Start, on a randomly chosen
 * side of the screen at a random height.
 */
using UnityEngine;

public class MainMenuBackground : MonoBehaviour
{
    public GameObject crowLeft;
    public GameObject crowRight;
    private Vector2 leftSpawnPosition;
    private Vector2 rightSpawnPosition;

    private float maxSpawnHeight = 4;
    private float minSpawnHeight = -6;

    private int pickSide;


    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("SpawnCrow", 5, 5);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void SpawnCrow()
    {
        // The int overload excludes 2, so pickSide is 0 or 1 with even odds: 0 spawns the left
        // crow at x = -17, and 1 spawns the right crow at x = 16.
        pickSide = Random.Range(0,2);

        if(pickSide == 0)
            {
                // The float overload includes both ends, giving heights from -6 to 4.
                float leftHeight = Random.Range(minSpawnHeight, maxSpawnHeight);
                leftSpawnPosition = new Vector2(-17, leftHeight);
                Instantiate(crowLeft, leftSpawnPosition, crowLeft.transform.rotation);
            }
            if(pickSide == 1)
            {
                float rightHeight = Random.Range(minSpawnHeight, maxSpawnHeight);
                    rightSpawnPosition = new Vector2(16, rightHeight);
                    Instantiate(crowRight, rightSpawnPosition, crowRight.transform.rotation);
            }
        

    }
}
