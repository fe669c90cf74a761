// Stand-in for the Unity Ads service (namespace UnityEngine.Advertisements): no ad is served. Its
// answers come at once, and each action prints one line.
using System;

namespace UnityEngine.Advertisements
{
    public enum UnityAdsInitializationError
    {
        INVALID_ARGUMENT
    }

    public enum UnityAdsLoadError
    {
        NOT_INITIALIZED
    }

    public enum UnityAdsShowError
    {
        NOT_INITIALIZED
    }

    public enum UnityAdsShowCompletionState
    {
        SKIPPED,
        COMPLETED
    }

    public enum BannerPosition
    {
        BOTTOM_CENTER
    }

    public interface IUnityAdsInitializationListener
    {
        void OnInitializationComplete();
        void OnInitializationFailed(UnityAdsInitializationError error, string message);
    }

    public interface IUnityAdsLoadListener
    {
        void OnUnityAdsAdLoaded(string adUnitId);
        void OnUnityAdsFailedToLoad(string adUnitId, UnityAdsLoadError error, string message);
    }

    public interface IUnityAdsShowListener
    {
        void OnUnityAdsShowFailure(string adUnitId, UnityAdsShowError error, string message);
        void OnUnityAdsShowStart(string adUnitId);
        void OnUnityAdsShowClick(string adUnitId);
        void OnUnityAdsShowComplete(string adUnitId, UnityAdsShowCompletionState showCompletionState);
    }

    public class BannerLoadOptions
    {
        public Action loadCallback;
        public Action<string> errorCallback;
    }

    public class BannerOptions
    {
        public Action clickCallback;
        public Action hideCallback;
        public Action showCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        /// <summary>
        /// Fixed true here; the real property is false on platforms that Unity Ads does not
        /// support.
        /// </summary>
        public static bool isSupported => true;

        public static void Initialize(string gameId, bool testMode, IUnityAdsInitializationListener listener)
        {
            Debug.Log("[Ads] initialize game id '" + gameId + "'");
            if (string.IsNullOrEmpty(gameId))
            {
                listener.OnInitializationFailed(UnityAdsInitializationError.INVALID_ARGUMENT, "no game id");
                return;
            }
            isInitialized = true;
            listener.OnInitializationComplete();
        }

        public static void Load(string adUnitId, IUnityAdsLoadListener listener)
        {
            Debug.Log("[Ads] load " + adUnitId);
            if (!isInitialized)
            {
                listener.OnUnityAdsFailedToLoad(adUnitId, UnityAdsLoadError.NOT_INITIALIZED, "ads are not initialized");
                return;
            }
            // Any ad unit loads once ads are initialized; the real service can also fail, for
            // example with no fill.
            listener.OnUnityAdsAdLoaded(adUnitId);
        }

        public static void Show(string adUnitId, IUnityAdsShowListener listener)
        {
            Debug.Log("[Ads] show " + adUnitId);
            if (!isInitialized)
            {
                listener.OnUnityAdsShowFailure(adUnitId, UnityAdsShowError.NOT_INITIALIZED, "ads are not initialized");
                return;
            }
            listener.OnUnityAdsShowStart(adUnitId);
            // Every show reports COMPLETED with no ad played; the real service can report SKIPPED
            // or a failure.
            listener.OnUnityAdsShowComplete(adUnitId, UnityAdsShowCompletionState.COMPLETED);
        }

        internal static void Reset()
        {
            isInitialized = false;
            Banner.shown = null;
        }

        public static class Banner
        {
            internal static BannerOptions shown;

            public static void SetPosition(BannerPosition position)
            {
                Debug.Log("[Ads] banner position " + position);
            }

            public static void Load(string adUnitId, BannerLoadOptions options)
            {
                Debug.Log("[Ads] load banner " + adUnitId);
                if (!isInitialized)
                {
                    options.errorCallback?.Invoke("ads are not initialized");
                    return;
                }
                options.loadCallback?.Invoke();
            }

            public static void Show(string adUnitId, BannerOptions options)
            {
                Debug.Log("[Ads] show banner " + adUnitId);
                shown = options;
                options.showCallback?.Invoke();
            }

            public static void Hide()
            {
                Debug.Log("[Ads] hide banner");
                shown?.hideCallback?.Invoke();
                shown = null;
            }
        }
    }
}
