/*
 * Checks Firebase dependencies and announces the outcome through static events. Start caches the
 * attached RemoteConfig and, only when the network is reachable, schedules InitializeFirebase
 * after 0.1 s; EnableFireBaseOnDelay lets other code schedule it after 0.5 s. When the async check
 * reports Available, OnFirebaseInitialized subscribers run before isFirebaseInitialized becomes
 * true. OnFirebaseRemoteConfigServiceReady is raised only when something calls
 * OnFirebaseRemoteConfigServiceReadyStatus.
 */
using Firebase;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Diagnostics;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(RemoteConfig))]
public class FirebaseController : Singleton<FirebaseController>
{
    [HideInInspector]
    public bool isFirebaseInitialized;
    [HideInInspector]
    public bool isInitializedCalled;
    public static RemoteConfig remoteConfig;
    public static event Action OnFirebaseInitialized;
    public static event Action OnFirebaseRemoteConfigServiceReady;

    private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;
    // Use this for initialization
    void Start()
    {
        remoteConfig = GetComponent<RemoteConfig>();
        // Set even when offline, so it records that Start ran, not that a dependency check began.
        isInitializedCalled = true;
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Invoke("InitializeFirebase", 0.1f);
        }
    }
    public void EnableFireBaseOnDelay()
    {
        Invoke("InitializeFirebase", 0.5f);
    }

    public void InitializeFirebase()
    {
        Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
        {
            dependencyStatus = task.Result;
            if (dependencyStatus == Firebase.DependencyStatus.Available)
            {
                // An event with no subscribers is null, so invoking it unchecked would throw.
                if (OnFirebaseInitialized != null)
                {
                    OnFirebaseInitialized();
                }
                isFirebaseInitialized = true;
            }
            else
            {
                UnityEngine.Debug.LogError(
                  "Could not resolve all Firebase dependencies: " + dependencyStatus);
            }
        });
    }

    public void OnFirebaseRemoteConfigServiceReadyStatus()
    {
        if (OnFirebaseRemoteConfigServiceReady != null)
        {
            OnFirebaseRemoteConfigServiceReady();
        }
    }
}
