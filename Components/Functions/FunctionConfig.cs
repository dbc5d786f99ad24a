/*
 * Holds the fixed lookup tables for event functions and turns their short string keys into
 * localized labels, icons and dropdown options. Each table is a static read-only dictionary
 * mapping a stored key to a resource key, which is passed through a LocalizationService indexer
 * when a label is needed. Templates name block keys from the block table, and each template key
 * maps to an event type key from the event type table. The label lookups fall back to the raw key
 * when it is unknown. A separate helper narrows a list of time strings to a window around a chosen
 * start and end time.
 */
using ValreFen.Components.Controls;
using ValreFen.Components.Services;

namespace ValreFen.Components.Functions
{
    /// <summary>
    /// Configuration for event functions: block types, templates, and options.
    /// </summary>
    public static class FunctionConfig
    {
        // ── Block Type Definitions ──────────────────────────────────────

        public record BlockTypeInfo(string ResourceKey, string Icon);

        /// <summary>
        /// Keys here are what templates list in their block arrays and what GetBlockIcon and
        /// GetBlockLabel look up. Unknown keys get the "mdi-help" icon and the raw key as label.
        /// IsListBasedBlock checks its own hard-coded set of four keys, so a new block with an
        /// Items list must be added there as well.
        /// </summary>
        public static readonly Dictionary<string, BlockTypeInfo> BlockTypes = new()
        {
            ["info"]       = new("FnBlock_Info",       "mdi-information-outline"),
            ["timeline"]   = new("FnBlock_Timeline",   "mdi-clock-outline"),
            ["menu"]       = new("FnBlock_Menu",       "mdi-food"),
            ["drinks"]     = new("FnBlock_Drinks",     "mdi-glass-wine"),
            ["equipment"]  = new("FnBlock_Equipment",  "mdi-projector"),
            ["setup"]      = new("FnBlock_Setup",      "mdi-table-furniture"),
            ["decoration"] = new("FnBlock_Decoration",  "mdi-flower"),
            ["notes"]      = new("FnBlock_Notes",      "mdi-note-text"),
            ["billing"]    = new("FnBlock_Billing",    "mdi-currency-eur")
        };

        /// <summary>Resolve the icon for a block type key (falls back to mdi-help).</summary>
        public static string GetBlockIcon(string type)
            => BlockTypes.TryGetValue(type, out var info) ? info.Icon : "mdi-help";

        /// <summary>Resolve the localized label for a block type key (falls back to raw key).</summary>
        public static string GetBlockLabel(string type, LocalizationService L)
            => BlockTypes.TryGetValue(type, out var info) ? L[info.ResourceKey] : type;

        /// <summary>Returns true for block types that contain an Items list.</summary>
        public static bool IsListBasedBlock(string type)
            => type is "timeline" or "menu" or "drinks" or "equipment";

        // ── Templates ───────────────────────────────────────────────────

        public record TemplateInfo(string ResourceKey, string Icon, string[] BlockTypes);

        /// <summary>
        /// Every entry in a block array should be a key of BlockTypes, or GetBlockIcon will show
        /// "mdi-help" for it. "custom" starts with no blocks. GetDefaultEventType matches these
        /// same template keys, and its results are keys of EventTypeKeys. For example, "taufe"
        /// gives "baptism", which resolves to the resource "FnEvent_Baptism". "custom" and any
        /// unknown key give an empty string.
        /// </summary>
        public static readonly Dictionary<string, TemplateInfo> Templates = new()
        {
            ["hochzeit"]      = new("FnTpl_Wedding",      "mdi-ring",            ["info", "timeline", "menu", "drinks", "decoration", "setup", "billing"]),
            ["geburtstag"]    = new("FnTpl_Birthday",     "mdi-cake-variant",    ["info", "timeline", "menu", "drinks", "decoration", "billing"]),
            ["firmenfeier"]   = new("FnTpl_Corporate",    "mdi-domain",          ["info", "timeline", "menu", "drinks", "equipment", "setup", "billing"]),
            ["weihnachtsfeier"] = new("FnTpl_Christmas",  "mdi-pine-tree",       ["info", "timeline", "menu", "drinks", "decoration", "billing"]),
            ["taufe"]         = new("FnTpl_Baptism",      "mdi-baby-face-outline", ["info", "timeline", "menu", "drinks", "decoration", "billing"]),
            ["trauerfeier"]   = new("FnTpl_Funeral",      "mdi-candle",          ["info", "timeline", "menu", "drinks", "notes", "billing"]),
            ["meeting"]       = new("FnTpl_Meeting",      "mdi-presentation",    ["info", "timeline", "equipment", "setup", "notes", "billing"]),
            ["custom"]        = new("FnTpl_Custom",       "mdi-file-outline",    Array.Empty<string>())
        };

        /// <summary>Resolve the localized label for a template key.</summary>
        public static string GetTemplateLabel(string templateKey, LocalizationService L)
            => Templates.TryGetValue(templateKey, out var info) ? L[info.ResourceKey] : templateKey;

        /// <summary>Maps template keys to default event type values.</summary>
        public static string GetDefaultEventType(string templateKey) => templateKey switch
        {
            "hochzeit" => "wedding",
            "geburtstag" => "birthday",
            "firmenfeier" => "corporate",
            "weihnachtsfeier" => "christmas",
            "taufe" => "baptism",
            "trauerfeier" => "funeral",
            "meeting" => "meeting",
            _ => ""
        };

        // ── Select-Option Lookups ───────────────────────────────────────

        private static readonly Dictionary<string, string> EventTypeKeys = new()
        {
            ["wedding"]     = "FnEvent_Wedding",
            ["birthday"]    = "FnEvent_Birthday",
            ["corporate"]   = "FnEvent_Corporate",
            ["christmas"]   = "FnEvent_Christmas",
            ["funeral"]     = "FnEvent_Funeral",
            ["communion"]   = "FnEvent_Communion",
            ["baptism"]     = "FnEvent_Baptism",
            ["anniversary"] = "FnEvent_Anniversary",
            ["meeting"]     = "FnEvent_Meeting",
            ["other"]       = "FnEvent_Other"
        };

        /// <summary>
        /// Keys are the values stored for a setup style, and values are resource keys. "cocktail"
        /// also appears in DrinkCategoryKeys, but the tables are separate, so there is no clash.
        /// </summary>
        private static readonly Dictionary<string, string> SetupStyleKeys = new()
        {
            ["banquet"]   = "FnSetup_Banquet",
            ["ushape"]    = "FnSetup_UShape",
            ["classroom"] = "FnSetup_Classroom",
            ["theater"]   = "FnSetup_Theater",
            ["cocktail"]  = "FnSetup_Cocktail",
            ["boardroom"] = "FnSetup_Boardroom",
            ["cabaret"]   = "FnSetup_Cabaret",
            ["hollow"]    = "FnSetup_Hollow"
        };

        /// <summary>
        /// Menu course keys are looked up only in this table. "coffee" also exists as a drink
        /// category, with a different resource key.
        /// </summary>
        private static readonly Dictionary<string, string> MenuCourseKeys = new()
        {
            ["appetizer"] = "FnMenu_Appetizer",
            ["soup"]      = "FnMenu_Soup",
            ["salad"]     = "FnMenu_Salad",
            ["main"]      = "FnMenu_Main",
            ["dessert"]   = "FnMenu_Dessert",
            ["cheese"]    = "FnMenu_Cheese",
            ["coffee"]    = "FnMenu_Coffee",
            ["snack"]     = "FnMenu_Snack"
        };

        /// <summary>
        /// Drink category keys share some names with other tables, such as "coffee" and "cocktail".
        /// Each is resolved only through its own getter.
        /// </summary>
        private static readonly Dictionary<string, string> DrinkCategoryKeys = new()
        {
            ["aperitif"]  = "FnDrink_Aperitif",
            ["wine"]      = "FnDrink_Wine",
            ["beer"]      = "FnDrink_Beer",
            ["softdrink"] = "FnDrink_Softdrink",
            ["coffee"]    = "FnDrink_Coffee",
            ["spirits"]   = "FnDrink_Spirits",
            ["cocktail"]  = "FnDrink_Cocktail",
            ["water"]     = "FnDrink_Water"
        };

        /// <summary>
        /// Payment method keys feed both GetPaymentMethodOptions and GetPaymentMethodLabel.
        /// </summary>
        private static readonly Dictionary<string, string> PaymentMethodKeys = new()
        {
            ["invoice"]  = "FnPayment_Invoice",
            ["cash"]     = "FnPayment_Cash",
            ["card"]     = "FnPayment_Card",
            ["transfer"] = "FnPayment_Transfer"
        };

        /// <summary>Returns SelectOption&lt;string&gt; list for event type dropdown.</summary>
        public static List<SelectOption<string>> GetEventTypeOptions(LocalizationService L)
            => EventTypeKeys.Select(kv => new SelectOption<string>(kv.Key, L[kv.Value])).ToList();

        /// <summary>Returns SelectOption&lt;string&gt; list for setup style dropdown.</summary>
        public static List<SelectOption<string>> GetSetupStyleOptions(LocalizationService L)
            => SetupStyleKeys.Select(kv => new SelectOption<string>(kv.Key, L[kv.Value])).ToList();

        /// <summary>Returns SelectOption&lt;string&gt; list for menu course dropdown.</summary>
        public static List<SelectOption<string>> GetMenuCourseOptions(LocalizationService L)
            => MenuCourseKeys.Select(kv => new SelectOption<string>(kv.Key, L[kv.Value])).ToList();

        /// <summary>Returns SelectOption&lt;string&gt; list for drink category dropdown.</summary>
        public static List<SelectOption<string>> GetDrinkCategoryOptions(LocalizationService L)
            => DrinkCategoryKeys.Select(kv => new SelectOption<string>(kv.Key, L[kv.Value])).ToList();

        /// <summary>Returns SelectOption&lt;string&gt; list for payment method dropdown.</summary>
        public static List<SelectOption<string>> GetPaymentMethodOptions(LocalizationService L)
            => PaymentMethodKeys.Select(kv => new SelectOption<string>(kv.Key, L[kv.Value])).ToList();

        /// <summary>Resolve a localized label for display in read-only field section.</summary>
        public static string GetEventTypeLabel(string? value, LocalizationService L)
            => !string.IsNullOrEmpty(value) && EventTypeKeys.TryGetValue(value, out var key) ? L[key] : value ?? "";

        /// <summary>
        /// Follows the same three cases as GetEventTypeLabel. Null or empty input gives "", a known
        /// key such as "ushape" gives the localized "FnSetup_UShape", and any other value is
        /// returned unchanged.
        /// </summary>
        public static string GetSetupStyleLabel(string? value, LocalizationService L)
            => !string.IsNullOrEmpty(value) && SetupStyleKeys.TryGetValue(value, out var key) ? L[key] : value ?? "";

        /// <summary>
        /// A null or empty course gives "", and an unmatched value is shown as stored.
        /// </summary>
        public static string GetMenuCourseLabel(string? value, LocalizationService L)
            => !string.IsNullOrEmpty(value) && MenuCourseKeys.TryGetValue(value, out var key) ? L[key] : value ?? "";

        /// <summary>
        /// Uses the same fallback pattern, resolving only against drink categories.
        /// </summary>
        public static string GetDrinkCategoryLabel(string? value, LocalizationService L)
            => !string.IsNullOrEmpty(value) && DrinkCategoryKeys.TryGetValue(value, out var key) ? L[key] : value ?? "";

        /// <summary>
        /// Uses the same fallback pattern for payment methods. An unknown method such as "paypal"
        /// is displayed verbatim.
        /// </summary>
        public static string GetPaymentMethodLabel(string? value, LocalizationService L)
            => !string.IsNullOrEmpty(value) && PaymentMethodKeys.TryGetValue(value, out var key) ? L[key] : value ?? "";

        // ── Timeline Time Options ───────────────────────────────────────

        /// <summary>Returns time options around the current range, or all times if no range set.</summary>
        public static List<SelectOption<string>> GetTimelineTimeOptions(
            List<string>? availableTimes, string? startTime, string? endTime)
        {
            // With no source list there is nothing to offer, so the dropdown gets an empty list
            // rather than null.
            if (availableTimes is null || availableTimes.Count == 0)
                return [];

            // If either bound is missing, no window can be computed, so every available time is
            // offered.
            if (string.IsNullOrEmpty(startTime) || string.IsNullOrEmpty(endTime))
                return availableTimes.Select(t => new SelectOption<string>(t, t)).ToList();

            // IndexOf uses exact string equality and returns the first match, or -1 when the time
            // is not in the list.
            var startIdx = availableTimes.IndexOf(startTime);
            // The end time is looked up the same way, independently of the start time.
            var endIdx = availableTimes.IndexOf(endTime);

            // If a stored time is not one of the available times, the code falls back to the full
            // list instead of guessing a position.
            if (startIdx < 0 || endIdx < 0)
                return availableTimes.Select(t => new SelectOption<string>(t, t)).ToList();

            // The window opens two entries before the start time and is clamped at the first
            // entry.
            var from = Math.Max(0, startIdx - 2);
            // The window closes four entries after the end time and is clamped at the last entry.
            // With 20 times, a start at index 5 and an end at index 8, this gives from = 3 and to
            // = 12.
            var to = Math.Min(availableTimes.Count - 1, endIdx + 4);

            // Takes the inclusive range from..to, which is indices 3 through 12 (10 options) in
            // the example above. If the end index lies well before the start index, the count is
            // zero or negative and the result is empty.
            return availableTimes.Skip(from).Take(to - from + 1)
                .Select(t => new SelectOption<string>(t, t)).ToList();
        }
    }
}
