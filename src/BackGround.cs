/*
 * Spawns eight background prefabs once when the scene starts; each copy keeps its prefab's own
 * position and rotation because Instantiate is given no placement, and Update does nothing.
 */
using UnityEngine;

public class BackGround : MonoBehaviour
{
    public GameObject Background1;
    public GameObject Background2;
    public GameObject Background3;
    public GameObject Background4;
    public GameObject Background5;
    public GameObject Background6;
    public GameObject Background7;
    public GameObject Background8;

    // Start is called before the first frame update
    void Start()
    {
        // An unassigned field makes Instantiate throw, so all eight must be set in the Inspector.
        Instantiate(Background1);
        Instantiate(Background2);
        Instantiate(Background3);
        Instantiate(Background4);
        Instantiate(Background5);
        Instantiate(Background6);
        Instantiate(Background7);
        Instantiate(Background8);




    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
