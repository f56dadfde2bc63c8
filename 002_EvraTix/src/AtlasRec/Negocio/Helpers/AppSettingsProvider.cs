/*
 * Passes every member through to Atlas.Rec.Utils.Helpers.AppSettingsProvider. Code in the
 * AtlasRec.Negocio.Helpers namespace therefore reads the same settings cache and cache state, and
 * this static class keeps no state of its own.
 */
using System.Collections.Concurrent;
using System.Data.SqlClient;
using System.Dynamic;
using Atlas.Rec.Utils.Utils;

namespace AtlasRec.Negocio.Helpers
{
    public static class AppSettingsProvider
    {
        /// <summary>
        /// LogInfoSAT and DatabaseService read their settings through this call, and
        /// DatabaseService treats a null result as "false".
        /// </summary>
        public static string Get(string key) => Atlas.Rec.Utils.Helpers.AppSettingsProvider.Get(key);

        public static void InvalidateCache() => Atlas.Rec.Utils.Helpers.AppSettingsProvider.InvalidateCache();

        public static void Reload() => Atlas.Rec.Utils.Helpers.AppSettingsProvider.Reload();

        public static bool IsCacheLoaded => Atlas.Rec.Utils.Helpers.AppSettingsProvider.IsCacheLoaded;

        public static int CachedKeysCount => Atlas.Rec.Utils.Helpers.AppSettingsProvider.CachedKeysCount;

        public static bool InitialLoadAttempted => Atlas.Rec.Utils.Helpers.AppSettingsProvider.InitialLoadAttempted;
    }
}
