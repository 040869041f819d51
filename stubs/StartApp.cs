// Stand-in for the StartApp plug-in, an ad service that is not rebuilt: the splash is only written
// to the console.
using UnityEngine;

namespace StartApp
{
    public class StartAppWrapper
    {
        public static void showSplash() { Debug.Log("[StartApp] splash shown"); }
    }
}
