/*
 * Asks a native Android helper class whether the device is rooted and keeps the answer in
 * isRooted, which SignAuth checks before using the leaderboard service.
 */
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using System;
using UnityEngine.Advertisements;
using System.Security.Cryptography.X509Certificates;

/// <summary>
/// Order -1 makes Start run before default-order scripts such as SignAuth, so isRooted is set
/// before they read it.
/// </summary>
[DefaultExecutionOrder(-1)]
public class RootChecker : MonoBehaviour
{


    public static RootChecker instance;

    
    /// <summary>
    /// Stays false on other platforms and when the native call throws.
    /// </summary>
    public bool isRooted;
  
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    void Start ()
    {

        if (Application.platform == RuntimePlatform.Android)
        {

            try
            {
                Debug.Log("CHECKING DEVICE ROOT STATE...");
                using AndroidJavaClass obj = new AndroidJavaClass("rootchecker.galnedor.com.rootcheck.Helper");
                isRooted = obj.CallStatic<bool>("isDeviceRooted"); //this returns true or false after checking device rooted state
                Debug.Log("IS DEVICE ROOTED:" + isRooted);
            }
            catch (System.Exception)
            {
                Debug.Log("Failed to find device status");
            }

        }



    }
}
