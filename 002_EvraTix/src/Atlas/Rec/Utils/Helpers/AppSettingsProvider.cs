/*
 * Serves appSettings from an in-memory snapshot that is built on first use. Get reads the snapshot
 * without locking, while Carregar builds it under a lock. Setting the field to null makes the next
 * Get or Reload read the configuration again.
 */
using System.Collections.Concurrent;
using System.Configuration;

namespace Atlas.Rec.Utils.Helpers
{
    /// <summary>
    /// Leitura das appSettings com cache em memória. A primeira leitura carrega todas as chaves;
    /// InvalidateCache/Reload descartam o cache para que novos valores sejam lidos.
    /// </summary>
    public static class AppSettingsProvider
    {
        private static readonly object _lock = new object();
        private static ConcurrentDictionary<string, string> _cache;

        public static bool IsCacheLoaded => _cache != null;

        public static int CachedKeysCount => _cache?.Count ?? 0;

        /// <summary>
        /// Set on the first load and never reset, not even by InvalidateCache, so it only tells
        /// whether a load was ever tried.
        /// </summary>
        public static bool InitialLoadAttempted { get; private set; }

        public static string Get(string key)
        {
            // A null or empty key, and any key missing from the snapshot, both give null.
            if (string.IsNullOrEmpty(key)) return null;

            // Copies the field into a local first, so a concurrent InvalidateCache can't null it
            // between this check and the lookup.
            var cache = _cache ?? Carregar();
            string valor;
            return cache.TryGetValue(key, out valor) ? valor : null;
        }

        public static void InvalidateCache()
        {
            lock (_lock)
            {
                _cache = null;
            }
        }

        public static void Reload()
        {
            lock (_lock)
            {
                _cache = null;
                Carregar();
            }
        }

        private static ConcurrentDictionary<string, string> Carregar()
        {
            lock (_lock)
            {
                // Checks again inside the lock, so threads that raced past a null field build the
                // snapshot only once.
                if (_cache != null) return _cache;

                InitialLoadAttempted = true;
                // Makes ConfigurationManager reread appSettings from the file instead of its own
                // copy, so Reload picks up edited values.
                ConfigurationManager.RefreshSection("appSettings");
                var settings = ConfigurationManager.AppSettings;
                var cache = new ConcurrentDictionary<string, string>();
                foreach (string chave in settings.AllKeys)
                {
                    cache[chave] = settings[chave];
                }
                _cache = cache;
                return cache;
            }
        }
    }
}
