using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// A loader holds an asset loaded from Resources. Released loaders wait in UnUsesLoaders until
    /// DoGarbageCollect lets their assets go.
    /// </summary>
    public abstract class AbstractResourceLoader
    {
        public static readonly List<AbstractResourceLoader> UnUsesLoaders = new List<AbstractResourceLoader>();

        public string Path { get; protected set; }
        public Object Asset { get; protected set; }

        // Hands the loader back and clears the caller's reference.
        public static void Release<T>(ref T loader) where T : AbstractResourceLoader
        {
            if (loader != null && !UnUsesLoaders.Contains(loader))
            {
                UnUsesLoaders.Add(loader);
            }
            loader = null;
        }

        public static void DoGarbageCollect()
        {
            AbstractResourceLoader[] loaders = UnUsesLoaders.ToArray();
            UnUsesLoaders.Clear();
            foreach (AbstractResourceLoader loader in loaders)
            {
                loader.Asset = null;
            }
        }
    }
}
