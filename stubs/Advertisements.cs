// Stand-in for the ad service, which these machines lack: after Initialize every zone is ready,
// and Show only prints which zone it would play.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId) { initialized = true; }

        public static bool isReady(string zoneId) => initialized;

        public static void Show(string zoneId) { Console.WriteLine("ad " + zoneId); }
    }
}
