using UnityEngine;

/// <summary>
/// Only holds references; no fading is done by this class.
/// </summary>
public class LevelFader : MonoBehaviour
{
    public GameObject fader;
    public Animator animator;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
