/*
 * Gives each subclass a static Instance, found lazily with FindObjectOfType, cached, and cleared
 * when that object is destroyed; it is null when none exists.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	protected static T s_Instance;

	public static T Instance
	{
		get
		{
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(T)) as T;
            }

			return s_Instance;
		}
	}
	
	protected virtual void OnDestroy()
	{
	    if( s_Instance == this ){
	        s_Instance = null;
	    }
	}
}
