/*
 * Supplies one StoreKit component through instance, reusing one already in the scene or otherwise
 * creating a new GameObject named StoreKit to hold it.
 */
using UnityEngine;
using SimpleJSON;

public class StoreKit : MonoBehaviour {
	
	private bool			isTryProductsInfo;
	private bool			isSetProductsInfo;
	
	private static StoreKit _instance;
	public static StoreKit instance
	{
		get
		{
			if( _instance == null )
			{
				_instance = (StoreKit)FindObjectOfType( typeof(StoreKit) );
				
				if( _instance == null )
				{
					_instance = new GameObject( "StoreKit" ).AddComponent< StoreKit >();
				}
			}
			return _instance;
		}
	}
}
