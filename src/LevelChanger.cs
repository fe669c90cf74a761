/*
 * Deactivates its own GameObject whenever DisableObject is called, hiding it and its children.
 */
using UnityEngine;

public class LevelChanger : MonoBehaviour
{
    public void DisableObject()
    {
        gameObject.SetActive(false);
    }
}
