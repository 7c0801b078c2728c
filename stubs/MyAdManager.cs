// Stand-in for the ad manager: ads are not shown here, and no member of it is called.
using UnityEngine;

public class MyAdManager : MonoBehaviour {
}
