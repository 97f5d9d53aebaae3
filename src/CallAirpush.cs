/*
 * Logs ad-event callbacks. Each is a private method that takes one string and writes it to the
 * Unity console after a shared prefix. Start and Update are empty, so the component does nothing
 * on its own.
 */
using System;
using UnityEngine;

/// <summary>
/// As a MonoBehaviour, it must be attached to a GameObject before Unity's by-name message calls can
/// reach these methods.
/// </summary>
public class CallAirpush : MonoBehaviour
{

    private IntPtr JavaClass;
    private int BtnMyAppWall;
    private int BtnMyIcon;
    private int BtnBannerAd;
    private IntPtr obj_Activity;

   

    // Use this for initialization
    void Start()
    {

        
           


    }

    // Update is called once per frame
    void Update()
    {

    }

   
    /// <summary>
    /// Each callback takes exactly one string, the argument shape Unity's SendMessage needs, so the
    /// method name is the contract; renaming one would leave calls to that name unmatched.
    /// </summary>
    void noAdAvailableListener(string arg)
    {
        Debug.Log("Publisher Call back called:" + arg);
    }

    void onAdCached(string arg)
    {
        Debug.Log("Publisher Call back called:" + arg);
    }

    void onAdError(string arg)
    {
        Debug.Log("Publisher Call back called:" + arg);
    }

    void onSDKIntegrationError(string arg)
    {
        Debug.Log("Publisher Call back called:" + arg);
    }

    void onSmartWallAdClosed(string arg)
    {
        Debug.Log("Publisher Call back called:" + arg);
    }

    void onSmartWallAdShowing(string arg)
    {
        Debug.Log("Publisher Call back called:" + arg);
    }

    void onAdClickListener(string arg)
    {
        Debug.Log("Publisher Call back called:" + arg);
    }

    /// <summary>
    /// A by-name call has to use this exact spelling.
    /// </summary>
    void onAdExpandedListner(string arg)
    {
        Debug.Log("Publisher Call back called:" + arg);
    }

    void onAdLoadedListener(string arg)
    {
        Debug.Log("Publisher Call back called:" + arg);
    }

    void onAdLoadingListener(string arg)
    {
        Debug.Log("Publisher Call back called:" + arg);
    }

    void onCloseListener(string arg)
    {
        Debug.Log("Publisher Call back called:" + arg);
    }

    void onErrorListener(string arg)
    {
        Debug.Log("Publisher Call back called:" + arg);
    }

   

}
