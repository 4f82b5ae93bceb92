/*
 * Makes the first awakened component of type T the shared Instance, kept across scene loads. Any
 * later one destroys its own GameObject in Awake, and Instance stays null until an Awake has run.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour
        where T : Singleton<T> {
    private static T sInstance = null;

    public static T Instance {
        get { return sInstance; }
    }

    protected virtual void Initialize() { }

    private void Awake() {
        if( null != sInstance && sInstance != this ) {
            Destroy( gameObject );
            return;
        }

        sInstance = ( T )this;
        // Initialize runs only for the kept instance, before it is marked to survive scene loads.
        Initialize();
        DontDestroyOnLoad( gameObject );
    }
}
