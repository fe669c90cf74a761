/*
 * Loads and shows a Unity Ads interstitial for the platform's ad unit, freezing game time while it
 * plays. When the show completes or fails, the callbacks call MainMenu.RePlay, which asks for the
 * next load and reloads the current scene. For that to work, a MainMenu must be in the scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Interstitial : MonoBehaviour, IUnityAdsLoadListener, IUnityAdsShowListener
{
    [SerializeField] private string _androidAdUnitId = "Interstitial_Android";
    [SerializeField] private string _iOsAdUnitId = "Interstitial_iOS";
    private string _adUnitId;

    void Awake()
    {
        _adUnitId = (Application.platform == RuntimePlatform.IPhonePlayer)
            ? _iOsAdUnitId
            : _androidAdUnitId;
    }

    public void LoadAd()
    {
        Debug.Log("Loading Ad: " + _adUnitId);
        Advertisement.Load(_adUnitId, this);
    }

    public void ShowAd()
    {
        Debug.Log("Showing Ad: " + _adUnitId);
        Advertisement.Show(_adUnitId, this);
        // Time freezes as soon as Show is called. OnUnityAdsShowStart sets it again, and the
        // reloaded scene's MainMenu.Start puts it back to 1.
        Time.timeScale = 0f;
    }
    
    /// <summary>
    /// Loading leaves time alone: the load that RePlay asks for may answer after the reloaded
    /// round has started.
    /// </summary>
    public void OnUnityAdsAdLoaded(string adUnitId) {
    }

    /// <summary>
    /// A load failure only logs; nothing here retries.
    /// </summary>
    public void OnUnityAdsFailedToLoad(string _adUnitId, UnityAdsLoadError error, string message) {
        Debug.Log($"Error loading Ad Unit: {_adUnitId} - {error.ToString()} - {message}");
    }

    public void OnUnityAdsShowFailure(string _adUnitId, UnityAdsShowError error, string message) {
        Debug.Log($"Error showing Ad Unit {_adUnitId}: {error.ToString()} - {message}");
        // With no ad to wait for, the level restarts at once.
        FindObjectOfType<MainMenu>().RePlay();
    }

    public void OnUnityAdsShowStart(string _adUnitId)
    {
        Time.timeScale = 0f;
    }

    public void OnUnityAdsShowClick(string _adUnitId) { }

    public void OnUnityAdsShowComplete(string _adUnitId, UnityAdsShowCompletionState showCompletionState)
    {
        FindObjectOfType<MainMenu>().RePlay();
    }
}
