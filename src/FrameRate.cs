using UnityEngine;

public class FrameRate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // -1 requests the platform's default frame rate.
        Application.targetFrameRate = -1;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
