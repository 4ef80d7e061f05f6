using UnityEngine;

/// <summary>
/// One static Instance of T: the live T of the scene, looked up while none is known.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (!instance)
                instance = FindObjectOfType<T>();
            return instance;
        }
    }
}
