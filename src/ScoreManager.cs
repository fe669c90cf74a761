/*
 * Reads the typed name and the score shown on screen and hands them to whatever listens on
 * submitScoreEvent.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Events;

public class ScoreManager : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI inputScore;
    [SerializeField]
    private TMP_InputField inputName;

    public UnityEvent<string, int> submitScoreEvent;

    public void SubmitScore()
    {
        // int.Parse throws FormatException unless the score text is a plain integer.
        submitScoreEvent.Invoke(inputName.text, int.Parse(inputScore.text));
    }
}
