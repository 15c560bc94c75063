/*
 * Static Instance finds an existing T in the scene, else adds a T to a GameObject named after the
 * type, creating that object if it is absent.
 */
using UnityEngine;

public abstract class Manager<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // Searches the scene on every read.
            instance = FindObjectOfType(typeof(T)) as T;

            if (instance == null)
            {
                string _name = typeof(T).ToString();
                GameObject _psinglton = GameObject.Find(_name);

                if (_psinglton == null)
                {
                    _psinglton = new GameObject(_name);
                }

                instance = _psinglton.AddComponent(typeof(T)) as T;
            }

            return instance;
        }
    }
}
