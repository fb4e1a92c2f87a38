// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad is ever ready unless a test's own
// call to Advertisement.Load makes one ready and chooses how it will end.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // Ads made ready by a test, in the order they were loaded.
        static readonly List<KeyValuePair<string, ShowResult>> loaded = new List<KeyValuePair<string, ShowResult>>();

        // Test hook: makes one ad of this placement ready; showing it ends with the given result.
        public static void Load(string placementId, ShowResult result)
        {
            loaded.Add(new KeyValuePair<string, ShowResult>(placementId, result));
        }

        // Test hook: no ad is ready any more.
        public static void Reset()
        {
            loaded.Clear();
        }

        public static bool IsReady()
        {
            return loaded.Count > 0;
        }

        public static bool IsReady(string placementId)
        {
            return IndexOf(placementId) >= 0;
        }

        public static void Show()
        {
            if (loaded.Count > 0)
            {
                loaded.RemoveAt(0);
            }
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = ShowResult.Failed;
            int index = IndexOf(placementId);
            if (index >= 0)
            {
                result = loaded[index].Value;
                loaded.RemoveAt(index);
            }
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(result);
            }
        }

        static int IndexOf(string placementId)
        {
            for (int i = 0; i < loaded.Count; i++)
            {
                if (loaded[i].Key == placementId)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
