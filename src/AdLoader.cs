using UnityEngine;

using GoogleMobileAds.Api;
using GoogleMobileAds;

/// <summary>
/// Empty component; it does not load any ad itself, the banner is created in GameController.Start.
/// </summary>
public class AdLoader : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
    }
}
