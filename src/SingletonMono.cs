using UnityEngine;

/// <summary>
/// The one T in the scene; when there is none, it is created on a new GameObject.
/// </summary>
public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return _instance;
        }
    }

    protected virtual void Start()
    {

    }
}
