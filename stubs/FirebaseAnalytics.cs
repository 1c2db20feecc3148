// Stand-in for Firebase Analytics (Firebase.Analytics), a service that can't be reached here:
// LogEvent records the event name and logs it.
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static readonly List<string> events = new List<string>();

        public static void LogEvent(string name)
        {
            events.Add(name);
            Debug.Log("FirebaseAnalytics.LogEvent " + name);
        }
    }
}
