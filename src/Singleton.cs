using UnityEngine;

/// <summary>
/// Base class for Singleton object
/// </summary>

/*
    Usage:
        To create a Singleton class inherit the Singleton<T> class where T is
        the type of the class you are creating 

        MyScript.Instance.[...];

    Reason for choosing the Generic version of Singleton is because the generic one
    allow is to keep the singleton instance protected and inheritance safe 
    (child class and parent class can have the singleton)

 */
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;

    public static T Instance
    {
        get
        {
            // The first access finds the instance by searching the scene and caches it. If the
            // cached object is destroyed, Unity's null check makes it search again.
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null)
                {
                    // This getter throws instead of returning null, so use it only when an
                    // instance is in the scene.
                    throw new UnityException("An instance of: " + typeof(T) + " not exist");
                }
            }
            return instance;
        }
    }
}
