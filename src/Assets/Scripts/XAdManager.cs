/*
 * Shows and removes one bottom-centered AdMob banner and tracks in m_adType whether a banner is
 * believed live. ShowBanner marks the type ADMOB, subscribes the failure handler and requests the
 * banner. HideBanner and Destroy tear the banner down only while the type is ADMOB. A load failure
 * tears the banner down itself and resets the type to NONE, so a later HideBanner does nothing.
 */
using UnityEngine;

public class XAdManager
{
    JSceneManager m_sceneManager;
    XAD_TYPE m_adType;


    //===================================================================================================================
    public XAdManager(JSceneManager sceneManager)
    {
        m_sceneManager = sceneManager;
    }

    //===================================================================================================================
    public void Create()
    {
        m_adType = XAD_TYPE.NONE;
    }

    //===================================================================================================================
    public void Destroy()
    {
        HideBanner();
    }

    //===================================================================================================================
    public void ShowBanner()
    {
        m_adType = XAD_TYPE.ADMOB;
        // Removing before adding keeps exactly one subscription when ShowBanner is called again,
        // so one failure does not run the handler twice.
        AdMobAndroidManager.failedToReceiveAdEvent -= Event_adViewFailedToReceiveAdEvent;
        AdMobAndroidManager.failedToReceiveAdEvent += Event_adViewFailedToReceiveAdEvent;
        AdMobAndroid.createBanner(XGlobal.ADMOB_UNIT_ID_ANDROID, AdMobAndroidAd.BANNER, AdMobAdPlacement.BOTTOM_CENTER);
    }

    //===================================================================================================================
    public void HideBanner()
    {
        // Guarding on ADMOB means HideBanner before any ShowBanner, or after a failure, calls
        // neither the unsubscribe nor destroyBanner.
        if (m_adType == XAD_TYPE.ADMOB)
        {
            AdMobAndroidManager.failedToReceiveAdEvent -= Event_adViewFailedToReceiveAdEvent;
            AdMobAndroid.destroyBanner();
        }
    }

    //===================================================================================================================
    public void Update(float deltaTime)
    {
    }



    //===================================================================================================================
    void Event_adViewFailedToReceiveAdEvent(string error)
    {
        m_sceneManager.DebugOutput("adViewFailedToReceiveAdEvent: " + error);
        // Unsubscribing here and resetting to NONE below makes a later HideBanner or Destroy skip
        // a second destroyBanner call.
        AdMobAndroidManager.failedToReceiveAdEvent -= Event_adViewFailedToReceiveAdEvent;
        AdMobAndroid.destroyBanner();
        m_adType = XAD_TYPE.NONE;
    }
}
