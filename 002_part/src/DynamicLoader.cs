/*
 * Checks network reachability once at start. If the device is reachable, it waits five seconds
 * after the level loads, downloads an asset bundle a single time and instantiates its main asset.
 */
using UnityEngine;
using System.Collections;

public class DynamicLoader : MonoBehaviour {
	bool internet = false;
	bool bundle_loaded = false;
	
	// Use this for initialization
	void Start () {
		if (iPhoneSettings.internetReachability != iPhoneNetworkReachability.NotReachable)
		{
			internet = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if ( !bundle_loaded && internet && Time.timeSinceLevelLoad > 5f )
		{
			StartCoroutine(Load());
		}
	}
	
	IEnumerator Load()
	{
		if ( !bundle_loaded && internet )
		{
			// Set before the download is yielded, so later Update frames start no further
			// coroutines; a failed download is not tried again.
			bundle_loaded = true;
			
			WWW download = new WWW("https://www.studio.example/bundles/Resource.unity3d");
			
			yield return download;
	        
	
			if (download.error == null)
			{
				AssetBundle bundle = download.assetBundle;
	
		        if (bundle != null)
		        {
		         	Instantiate(bundle.mainAsset);
		        }
			}
		}
	}
}
