/*
 * Holds the local-storage key names the app uses, grouped into UI preferences, offline cache,
 * version tracking and window mode. Because the members are const, their values are copied into
 * each calling assembly at compile time. Changing one therefore needs those callers rebuilt, and
 * it leaves data stored under the old name unread.
 */
namespace ValreFen.Components.Services;

/// <summary>
/// Zentrales Verzeichnis aller localStorage-Keys der App.
/// Neue Keys hier eintragen – nirgends sonst!
/// </summary>
public static class LocalStorageKeys
{
    // ── UI-Präferenzen (benutzerseitig, werden lokal gespeichert) ──────
    public const string ViewMode                       = "tx.viewmode";
    /// <summary>
    /// Stored values are found only by an exact string match, so the spelling and case of these
    /// keys must stay as written.
    /// </summary>
    public const string ListPosition                   = "listPosition";
    public const string NotePosition                   = "notePosition";
    public const string BelegungsplanLeftCollapsed      = "belegungsplan-left-collapsed";
    public const string TimeButtonDisplay               = "timeButtonDisplay";
    public const string ThemeMode                       = "themeMode";
    public const string IncludeWalkins                  = "includeWalkins";
    public const string AppLanguage                     = "appLanguage";
    public const string DefaultGastro                   = "tx.default-gastro";
    public const string SkipAutoLogin                   = "tx.skip-auto-login";

    // ── Offline-Cache ────────────────────────────────────────────────────
    public const string CacheReservations               = "cacheReservations";
    /// <summary>
    /// Cache keys share one store with the preference keys, so no name here may repeat a key above.
    /// </summary>
    public const string CacheNotes                      = "cacheNotes";
    public const string CacheLocks                      = "cacheLocks";
    public const string CacheLimits                     = "cacheLimits";

    // ── Versionsverfolgung ───────────────────────────────────────────────
    public const string LastSeenAppVersion               = "lastSeenAppVersion";

    // ── Fenstermodus ─────────────────────────────────────────────────────
    public const string FullscreenMode                  = "fullscreenMode";
}
