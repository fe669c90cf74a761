/*
 * Drives a Unity Ads banner from three UI buttons. Start picks the platform's ad unit, places the
 * banner and enables only the load button. A successful load wires up and enables show and hide,
 * which then call the SDK; the show callbacks are empty. OnDestroy strips every listener from the
 * three buttons.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Banner : MonoBehaviour
{
    [SerializeField] private BannerPosition _bannerPosition = BannerPosition.BOTTOM_CENTER;
    [SerializeField] private Button _loadBannerButton;
    [SerializeField] private Button _showBannerButton;
    [SerializeField] private Button _hideBannerButton;
    
    [SerializeField] private string _androidAdUnitId = "Banner_Android";
    [SerializeField] private string _iOSAdUnitId = "Banner_iOS";
    private string _adUnitId;

    void Start()
    {
        _adUnitId = (Application.platform == RuntimePlatform.IPhonePlayer)
            ? _iOSAdUnitId
            : _androidAdUnitId;
        // Show and hide stay disabled until OnBannerLoaded confirms a load.
        _showBannerButton.interactable = false;
        _hideBannerButton.interactable = false;
        // The position is set before any load, so the banner appears at the chosen anchor, bottom
        // centre by default.
        Advertisement.Banner.SetPosition(_bannerPosition);
        _loadBannerButton.onClick.AddListener(LoadBanner);
        
        _loadBannerButton.interactable = true;
    }

    public void LoadBanner() 
    {
        BannerLoadOptions options = new BannerLoadOptions
        {
            loadCallback = OnBannerLoaded,
            errorCallback = OnBannerError
        };

        // Load reports back through the two callbacks set just above; a failure only logs, leaving
        // show and hide disabled if no earlier load succeeded.
        Advertisement.Banner.Load(_adUnitId, options);
    }

    private void OnBannerLoaded()
    {
        Debug.Log("Banner loaded");
        // A later load must not wire the clicks a second time.
        _showBannerButton.onClick.RemoveListener(ShowBannerAd);
        _showBannerButton.onClick.AddListener(ShowBannerAd);
        _hideBannerButton.onClick.RemoveListener(HideBannerAd);
        _hideBannerButton.onClick.AddListener(HideBannerAd);
        _showBannerButton.interactable = true;
        _hideBannerButton.interactable = true;
    }

    private void OnBannerError(string message) {
        Debug.Log($"Banner Error: {message}");
    }

    private void ShowBannerAd()
    {
        BannerOptions options = new BannerOptions
        {
            clickCallback = OnBannerClicked,       
            hideCallback = OnBannerHidden,           
            showCallback = OnBannerShown
        };
        

        // Show uses the same ad unit that was loaded; the click, show and hide callbacks passed
        // here do nothing.
        Advertisement.Banner.Show(_adUnitId, options);
    }

    private void HideBannerAd()
    {
        Advertisement.Banner.Hide();
    }

    private void OnBannerClicked() { }
    private void OnBannerShown() { }
    private void OnBannerHidden() { }

    private void OnDestroy()
    {
        _loadBannerButton.onClick.RemoveAllListeners();
        _showBannerButton.onClick.RemoveAllListeners();
        _hideBannerButton.onClick.RemoveAllListeners();
    }
}
