using System.Configuration;

// *************************************************************************************************
//
// Programmweite Einstellungen
//
//   MODE, CK_SYNC_GATEWAY_URL und CK_SYNC_MANUAL_URL stehen in der App.config (appSettings),
//   DO_AUTOSYNC und DO_DEBUG_LOG setzt Program.Main aus der Kommandozeile (-autosync, -debug).
//
// *************************************************************************************************

namespace CKSync2
{
    internal static class CKInit
    {
        public const string CK_SYNC2_VERSION = "2.0.0";
        public static string MODE = ConfigurationManager.AppSettings["MODE"] ?? "";
        public static bool DO_AUTOSYNC = false;
        public static bool DO_DEBUG_LOG = false;
        public static string CK_SYNC_GATEWAY_URL = ConfigurationManager.AppSettings["CK_SYNC_GATEWAY_URL"] ?? "";
        // Einstellungen und AutoSync-Konfiguration (Unterschlüssel "AutoSyncConfig") in der Registry
        public const string CK_SYNC_REGISTRY_PATH = "HKEY_CURRENT_USER\\Software\\CKSync2";
        public static string CK_SYNC_MANUAL_URL = ConfigurationManager.AppSettings["CK_SYNC_MANUAL_URL"] ?? "";
    }
}
