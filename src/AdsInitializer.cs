/*
 * Starts the Unity Ads SDK as soon as this component wakes, choosing the iOS game ID on iPhone
 * players and the Android ID on every other platform. The two callbacks from the SDK only log
 * whether initialization succeeded or failed.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsInitializer : MonoBehaviour, IUnityAdsInitializationListener
{
    [SerializeField] private string _androidGameId;
    [SerializeField] private string _iOSGameId;
    [SerializeField] private bool _testMode = true;
    private string _gameId;

    private void Awake()
    {
        InitializeAds();
    }

    public void InitializeAds()
    {
        _gameId = (Application.platform == RuntimePlatform.IPhonePlayer)
            ? _iOSGameId
            : _androidGameId;
        // Initialization is skipped once the SDK is up or on platforms it does not support, so a
        // repeat call to InitializeAds does nothing more.
        if (!Advertisement.isInitialized)
        {
            if (Advertisement.isSupported)
            {
                Advertisement.Initialize(_gameId, _testMode, this);
            }
        }
    }

    public void OnInitializationComplete()
    {
        Debug.Log("Unity Ads initialization complete.");
    }

    public void OnInitializationFailed(UnityAdsInitializationError error, string message)
    {
        Debug.Log("Unity Ads Initialization Failed: " + error.ToString() + " - " + message);
    }
}
