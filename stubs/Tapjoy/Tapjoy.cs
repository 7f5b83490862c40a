// Stand-in for the Tapjoy SDK (offerwall): there is no Tapjoy server, so it never connects and
// placements never have content.
using UnityEngine;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        public static bool IsConnected { get { return false; } }

        public static void Connect()
        {
            Debug.Log("Tapjoy: connect failed (no server)");
        }
    }

    public class TJPlacement
    {
        private readonly string mName;

        private TJPlacement(string name)
        {
            mName = name;
        }

        public static TJPlacement CreatePlacement(string name)
        {
            return new TJPlacement(name);
        }

        public void RequestContent()
        {
        }

        public bool IsContentReady()
        {
            return false;
        }

        public void ShowContent()
        {
            Debug.Log("Tapjoy: placement " + mName + " has no content");
        }
    }
}
