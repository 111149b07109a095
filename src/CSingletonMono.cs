/*
 * Caches one scene component per MonoBehaviour type: Instance only searches loaded objects and may
 * return null, while newInstance adds a host object if none is found.
 */
using UnityEngine;

public class CSingletonMono<T>:MonoBehaviour where T:MonoBehaviour {
	protected static T instance  = null;
	
	public static  T Instance
	{
		get
		{
			if(CSingletonMono<T>.instance == null)
			{
				CSingletonMono<T>.instance = (T)FindObjectOfType(typeof(T));
			}
			return CSingletonMono<T>.instance;
		}
	}
	
	public static  T newInstance
	{
		get
		{
			if(CSingletonMono<T>.instance == null)
			{
				CSingletonMono<T>.instance = (T)FindObjectOfType(typeof(T));
				
				// Nothing was found, so create it.
				if(instance == null)
				{
					
					GameObject go = new GameObject(typeof(T).Name);
					instance = (T)go.AddComponent(typeof(T));
				}
			}
			return CSingletonMono<T>.instance;
		}
	}
}
