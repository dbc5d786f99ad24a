namespace ValreFen.Resources.Strings {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    internal partial class Resources {
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aktionen ähnelt.
        /// </summary>
        internal static string OpeningHours_Help_Actions {
            get {
                return ResourceManager.GetString("OpeningHours_Help_Actions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sperrstunde ähnelt.
        /// </summary>
        internal static string OpeningHours_Help_Curfew {
            get {
                return ResourceManager.GetString("OpeningHours_Help_Curfew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zuletzt erlaubte Zeit für das Ende einer Reservierung ähnelt.
        /// </summary>
        internal static string OpeningHours_Help_CurfewDesc {
            get {
                return ResourceManager.GetString("OpeningHours_Help_CurfewDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Maximale Sitzdauer ähnelt.
        /// </summary>
        internal static string OpeningHours_Help_MaxDuration {
            get {
                return ResourceManager.GetString("OpeningHours_Help_MaxDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Maximale erlaubte Länge einer Reservierung ähnelt.
        /// </summary>
        internal static string OpeningHours_Help_MaxDurationDesc {
            get {
                return ResourceManager.GetString("OpeningHours_Help_MaxDurationDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorschau des nächsten Datums ähnelt.
        /// </summary>
        internal static string OpeningHours_Help_Preview {
            get {
                return ResourceManager.GetString("OpeningHours_Help_Preview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hier sehen Sie den Wert (gültig ab) für das nächste Öffnungsdatum ähnelt.
        /// </summary>
        internal static string OpeningHours_Help_PreviewDesc {
            get {
                return ResourceManager.GetString("OpeningHours_Help_PreviewDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Regulär ähnelt.
        /// </summary>
        internal static string OpeningHours_Help_Regular {
            get {
                return ResourceManager.GetString("OpeningHours_Help_Regular", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wiederkehrende Öffnungszeiten (z.B. Mo-Fr 17:00-23:00) ähnelt.
        /// </summary>
        internal static string OpeningHours_Help_RegularDesc {
            get {
                return ResourceManager.GetString("OpeningHours_Help_RegularDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sonderöffnungszeit ähnelt.
        /// </summary>
        internal static string OpeningHours_Help_Special {
            get {
                return ResourceManager.GetString("OpeningHours_Help_Special", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einmalige Ausnahme für ein bestimmtes Datum ähnelt.
        /// </summary>
        internal static string OpeningHours_Help_SpecialDesc {
            get {
                return ResourceManager.GetString("OpeningHours_Help_SpecialDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeitslot ähnelt.
        /// </summary>
        internal static string OpeningHours_Help_Time {
            get {
                return ResourceManager.GetString("OpeningHours_Help_Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ein Öffnungszeitraum (z.B. 10:00-14:00 Uhr) ähnelt.
        /// </summary>
        internal static string OpeningHours_Help_TimeDesc {
            get {
                return ResourceManager.GetString("OpeningHours_Help_TimeDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hilfe ähnelt.
        /// </summary>
        internal static string OpeningHours_Help_Title {
            get {
                return ResourceManager.GetString("OpeningHours_Help_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vergangenheitszeiträume ausblenden ähnelt.
        /// </summary>
        internal static string OpeningHours_HidePast {
            get {
                return ResourceManager.GetString("OpeningHours_HidePast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vergangenheit anzeigen ähnelt.
        /// </summary>
        internal static string OpeningHours_IncludePast {
            get {
                return ResourceManager.GetString("OpeningHours_IncludePast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die letzte Bestellung kann bis zu (gültig ab) aufgegeben werden. ähnelt.
        /// </summary>
        internal static string OpeningHours_LastOrder {
            get {
                return ResourceManager.GetString("OpeningHours_LastOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Max. Dauer der Reservierungen (gültig ab) ähnelt.
        /// </summary>
        internal static string OpeningHours_MaxDuration {
            get {
                return ResourceManager.GetString("OpeningHours_MaxDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neu ähnelt.
        /// </summary>
        internal static string OpeningHours_New {
            get {
                return ResourceManager.GetString("OpeningHours_New", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neuer Öffnungszeitraum ähnelt.
        /// </summary>
        internal static string OpeningHours_NewPeriod {
            get {
                return ResourceManager.GetString("OpeningHours_NewPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neue Ausnahme ähnelt.
        /// </summary>
        internal static string OpeningHours_NewSpecial {
            get {
                return ResourceManager.GetString("OpeningHours_NewSpecial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neuer Zeitslot (Tag vorher bis Folgetag) ähnelt.
        /// </summary>
        internal static string OpeningHours_NewTimeSlot {
            get {
                return ResourceManager.GetString("OpeningHours_NewTimeSlot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Für diese Woche sind keine Öffnungszeiten vorhanden. Klicken Sie unten, um einen neuen Zeitslot zu erstellen. ähnelt.
        /// </summary>
        internal static string OpeningHours_NoTimesInWeek {
            get {
                return ResourceManager.GetString("OpeningHours_NoTimesInWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie den gesamten {0} Zeitraum überschreiben? ähnelt.
        /// </summary>
        internal static string OpeningHours_OverwriteConfirm {
            get {
                return ResourceManager.GetString("OpeningHours_OverwriteConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} (gültig ab {1}) wurde erfolgreich erstellt. ähnelt.
        /// </summary>
        internal static string OpeningHours_PeriodCreated {
            get {
                return ResourceManager.GetString("OpeningHours_PeriodCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die {0} (gültig ab {1}) ist bereits hinterlegt ähnelt.
        /// </summary>
        internal static string OpeningHours_PeriodExists {
            get {
                return ResourceManager.GetString("OpeningHours_PeriodExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Regulär ähnelt.
        /// </summary>
        internal static string OpeningHours_Regular {
            get {
                return ResourceManager.GetString("OpeningHours_Regular", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die {0} (gültig ab {1}) wurde erfolgreich hinterlegt ähnelt.
        /// </summary>
        internal static string OpeningHours_Saved {
            get {
                return ResourceManager.GetString("OpeningHours_Saved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte Ende-Zeit auswählen! ähnelt.
        /// </summary>
        internal static string OpeningHours_SelectCloseTime {
            get {
                return ResourceManager.GetString("OpeningHours_SelectCloseTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte Dauer auswählen! ähnelt.
        /// </summary>
        internal static string OpeningHours_SelectDuration {
            get {
                return ResourceManager.GetString("OpeningHours_SelectDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte letzte Bestellzeit auswählen! ähnelt.
        /// </summary>
        internal static string OpeningHours_SelectLastOrder {
            get {
                return ResourceManager.GetString("OpeningHours_SelectLastOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erweiterte Optionen anzeigen ähnelt.
        /// </summary>
        internal static string OpeningHours_ShowAdvanced {
            get {
                return ResourceManager.GetString("OpeningHours_ShowAdvanced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die veraltete Öffnungszeiten anzeigen ähnelt.
        /// </summary>
        internal static string OpeningHours_ShowPast {
            get {
                return ResourceManager.GetString("OpeningHours_ShowPast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sonderöffnungszeiten ähnelt.
        /// </summary>
        internal static string OpeningHours_Special {
            get {
                return ResourceManager.GetString("OpeningHours_Special", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Sonderöffnungszeit wurde erfolgreich gespeichert. ähnelt.
        /// </summary>
        internal static string OpeningHours_SpecialSaved {
            get {
                return ResourceManager.GetString("OpeningHours_SpecialSaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Öffnungszeiten ähnelt.
        /// </summary>
        internal static string OpeningHours_Title {
            get {
                return ResourceManager.GetString("OpeningHours_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gültig ab ähnelt.
        /// </summary>
        internal static string OpeningHours_ValidFrom {
            get {
                return ResourceManager.GetString("OpeningHours_ValidFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cards ähnelt.
        /// </summary>
        internal static string OpeningHours_ViewCards {
            get {
                return ResourceManager.GetString("OpeningHours_ViewCards", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeitachse ähnelt.
        /// </summary>
        internal static string OpeningHours_ViewTimeline {
            get {
                return ResourceManager.GetString("OpeningHours_ViewTimeline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeitslot-Quelle ähnelt.
        /// </summary>
        internal static string OpeningHours_Wizard_CopyOrNew {
            get {
                return ResourceManager.GetString("OpeningHours_Wizard_CopyOrNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wählen Sie eine Vorlage zum Kopieren oder erstellen Sie einen leeren Zeitslot. ähnelt.
        /// </summary>
        internal static string OpeningHours_Wizard_CopyOrNewInfo {
            get {
                return ResourceManager.GetString("OpeningHours_Wizard_CopyOrNewInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Leeren Zeitslot erstellen ähnelt.
        /// </summary>
        internal static string OpeningHours_Wizard_CreateNew {
            get {
                return ResourceManager.GetString("OpeningHours_Wizard_CreateNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datum wählen ähnelt.
        /// </summary>
        internal static string OpeningHours_Wizard_SelectDate {
            get {
                return ResourceManager.GetString("OpeningHours_Wizard_SelectDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neue Öffnungs- und Sonderöffnungszeiten sind maximal 2 Jahre im Voraus buchbar. ähnelt.
        /// </summary>
        internal static string OpeningHours_Wizard_SelectDateInfo {
            get {
                return ResourceManager.GetString("OpeningHours_Wizard_SelectDateInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verfügbar ähnelt.
        /// </summary>
        internal static string @or {
            get {
                return ResourceManager.GetString("or", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weiter ähnelt.
        /// </summary>
        internal static string Order_Bestseller {
            get {
                return ResourceManager.GetString("Order_Bestseller", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Registrieren Sie sich, um Reservierungen schnell und sicher von Ihrem eigenen Konto aus zu verwalten. ähnelt.
        /// </summary>
        internal static string Order_ConfirmationNote {
            get {
                return ResourceManager.GetString("Order_ConfirmationNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontakt ähnelt.
        /// </summary>
        internal static string Order_Contact {
            get {
                return ResourceManager.GetString("Order_Contact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontakt &amp; Notizen ähnelt.
        /// </summary>
        internal static string Order_ContactAndNotes {
            get {
                return ResourceManager.GetString("Order_ContactAndNotes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontaktperson ähnelt.
        /// </summary>
        internal static string Order_ContactPerson {
            get {
                return ResourceManager.GetString("Order_ContactPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die * Kontaktperson ähnelt.
        /// </summary>
        internal static string Order_ContactPersonLabel {
            get {
                return ResourceManager.GetString("Order_ContactPersonLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rabatt (25% ab 10 Tischen) ähnelt.
        /// </summary>
        internal static string Order_Discount25 {
            get {
                return ResourceManager.GetString("Order_Discount25", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rabatt (50% ab 20 Tischen) ähnelt.
        /// </summary>
        internal static string Order_Discount50 {
            get {
                return ResourceManager.GetString("Order_Discount50", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rabatt (75% ab 50 Tischen) ähnelt.
        /// </summary>
        internal static string Order_Discount75 {
            get {
                return ResourceManager.GetString("Order_Discount75", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erstbestellung ähnelt.
        /// </summary>
        internal static string Order_FirstOrder {
            get {
                return ResourceManager.GetString("Order_FirstOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie erhalten alle Zugangsdaten, Etiketten und Aufkleber mit der Lieferung ähnelt.
        /// </summary>
        internal static string Order_FirstOrderInfo {
            get {
                return ResourceManager.GetString("Order_FirstOrderInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie erhalten nach Abschluss der Bestellung zusätzlich alle erforderlichen Zugangsdaten, um Reservierungen einzugeben ähnelt.
        /// </summary>
        internal static string Order_InfoText1 {
            get {
                return ResourceManager.GetString("Order_InfoText1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hinweise und Disclaimer: ähnelt.
        /// </summary>
        internal static string Order_InfoTitle {
            get {
                return ResourceManager.GetString("Order_InfoTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verfügbare Tische werden geladen… ähnelt.
        /// </summary>
        internal static string Order_LoadingTables {
            get {
                return ResourceManager.GetString("Order_LoadingTables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tischetiketten-Material ähnelt.
        /// </summary>
        internal static string Order_Material {
            get {
                return ResourceManager.GetString("Order_Material", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Emaille - Optik mit Plexi ähnelt.
        /// </summary>
        internal static string Order_MaterialConcite {
            get {
                return ResourceManager.GetString("Order_MaterialConcite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Duo - Optik mit Plexi &amp; Farbfläche ähnelt.
        /// </summary>
        internal static string Order_MaterialDuo {
            get {
                return ResourceManager.GetString("Order_MaterialDuo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kunststoff - matt, weiß (5 Jahre UV-beständig) ähnelt.
        /// </summary>
        internal static string Order_MaterialPlastic {
            get {
                return ResourceManager.GetString("Order_MaterialPlastic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Holz - Dekor hell mit Plexi ähnelt.
        /// </summary>
        internal static string Order_MaterialWood {
            get {
                return ResourceManager.GetString("Order_MaterialWood", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Notizen ähnelt.
        /// </summary>
        internal static string Order_Notes {
            get {
                return ResourceManager.GetString("Order_Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anmerkungen ähnelt.
        /// </summary>
        internal static string Order_NotesLabel {
            get {
                return ResourceManager.GetString("Order_NotesLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die z.B. Sonderwünsche oder individuelle Besonderheiten ähnelt.
        /// </summary>
        internal static string Order_NotesPlaceholder {
            get {
                return ResourceManager.GetString("Order_NotesPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bestellung ähnelt.
        /// </summary>
        internal static string Order_Order {
            get {
                return ResourceManager.GetString("Order_Order", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Jetzt bestellen ähnelt.
        /// </summary>
        internal static string Order_OrderNow {
            get {
                return ResourceManager.GetString("Order_OrderNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bestellübersicht ähnelt.
        /// </summary>
        internal static string Order_Overview {
            get {
                return ResourceManager.GetString("Order_Overview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stk. ähnelt.
        /// </summary>
        internal static string Order_Pieces {
            get {
                return ResourceManager.GetString("Order_Pieces", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Texthinweis ähnelt.
        /// </summary>
        internal static string Order_PriceNote {
            get {
                return ResourceManager.GetString("Order_PriceNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Preisübersicht ähnelt.
        /// </summary>
        internal static string Order_PriceOverview {
            get {
                return ResourceManager.GetString("Order_PriceOverview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nachbestellung ähnelt.
        /// </summary>
        internal static string Order_Reorder {
            get {
                return ResourceManager.GetString("Order_Reorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie erhalten ausschließlich die benötigten Signaletiken, Etiketten und Aufkleber umgehend ausgeliefert. ähnelt.
        /// </summary>
        internal static string Order_ReorderInfo {
            get {
                return ResourceManager.GetString("Order_ReorderInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bestellung prüfen ähnelt.
        /// </summary>
        internal static string Order_ReviewOrder {
            get {
                return ResourceManager.GetString("Order_ReviewOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte wählen Sie mindestens einen Tisch aus. ähnelt.
        /// </summary>
        internal static string Order_SelectAtLeastOneTable {
            get {
                return ResourceManager.GetString("Order_SelectAtLeastOneTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausgewählt: ähnelt.
        /// </summary>
        internal static string Order_Selected {
            get {
                return ResourceManager.GetString("Order_Selected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tischetiketten-Material ähnelt.
        /// </summary>
        internal static string Order_SelectMaterial {
            get {
                return ResourceManager.GetString("Order_SelectMaterial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tische auswählen ähnelt.
        /// </summary>
        internal static string Order_SelectTables {
            get {
                return ResourceManager.GetString("Order_SelectTables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Absender ähnelt.
        /// </summary>
        internal static string Order_Sender {
            get {
                return ResourceManager.GetString("Order_Sender", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einrichtungsgebühr ähnelt.
        /// </summary>
        internal static string Order_SetupFee {
            get {
                return ResourceManager.GetString("Order_SetupFee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schritt ähnelt.
        /// </summary>
        internal static string Order_Step {
            get {
                return ResourceManager.GetString("Order_Step", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anzahl Tische ähnelt.
        /// </summary>
        internal static string Order_TableCount {
            get {
                return ResourceManager.GetString("Order_TableCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tische konnten nicht geladen werden ähnelt.
        /// </summary>
        internal static string Order_TablesLoadFailed {
            get {
                return ResourceManager.GetString("Order_TablesLoadFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gesamt netto ähnelt.
        /// </summary>
        internal static string Order_TotalNet {
            get {
                return ResourceManager.GetString("Order_TotalNet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mengenrabatt: ähnelt.
        /// </summary>
        internal static string Order_VolumeDiscount {
            get {
                return ResourceManager.GetString("Order_VolumeDiscount", resourceCulture);
            }
        }
        
        internal static string Pay_Amount {
            get {
                return ResourceManager.GetString("Pay_Amount", resourceCulture);
            }
        }
        
        internal static string Pay_FromDate {
            get {
                return ResourceManager.GetString("Pay_FromDate", resourceCulture);
            }
        }
        
        internal static string Pay_LastAction {
            get {
                return ResourceManager.GetString("Pay_LastAction", resourceCulture);
            }
        }
        
        internal static string Pay_LoadError {
            get {
                return ResourceManager.GetString("Pay_LoadError", resourceCulture);
            }
        }
        
        internal static string Pay_NoPayments {
            get {
                return ResourceManager.GetString("Pay_NoPayments", resourceCulture);
            }
        }
        
        internal static string Pay_SearchPlaceholder {
            get {
                return ResourceManager.GetString("Pay_SearchPlaceholder", resourceCulture);
            }
        }
        
        internal static string Pay_Title {
            get {
                return ResourceManager.GetString("Pay_Title", resourceCulture);
            }
        }
        
        internal static string Pay_ToDate {
            get {
                return ResourceManager.GetString("Pay_ToDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betrag (CENT) ähnelt.
        /// </summary>
        internal static string Payments_Amount {
            get {
                return ResourceManager.GetString("Payments_Amount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betrag (EUR) ähnelt.
        /// </summary>
        internal static string Payments_AmountEur {
            get {
                return ResourceManager.GetString("Payments_AmountEur", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlung erfassen ähnelt.
        /// </summary>
        internal static string Payments_Capture {
            get {
                return ResourceManager.GetString("Payments_Capture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie diese Zahlung jetzt erfassen? ähnelt.
        /// </summary>
        internal static string Payments_CaptureConfirm {
            get {
                return ResourceManager.GetString("Payments_CaptureConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlung erfasst ähnelt.
        /// </summary>
        internal static string Payments_Captured {
            get {
                return ResourceManager.GetString("Payments_Captured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlung erfassen ähnelt.
        /// </summary>
        internal static string Payments_CaptureTitle {
            get {
                return ResourceManager.GetString("Payments_CaptureTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Währung ähnelt.
        /// </summary>
        internal static string Payments_Currency {
            get {
                return ResourceManager.GetString("Payments_Currency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlungen aktivieren ähnelt.
        /// </summary>
        internal static string Payments_Enable {
            get {
                return ResourceManager.GetString("Payments_Enable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rechnung gesendet ähnelt.
        /// </summary>
        internal static string Payments_InvoiceSent {
            get {
                return ResourceManager.GetString("Payments_InvoiceSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Letzte Aktion ähnelt.
        /// </summary>
        internal static string Payments_LastAction {
            get {
                return ResourceManager.GetString("Payments_LastAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Modus ähnelt.
        /// </summary>
        internal static string Payments_Mode {
            get {
                return ResourceManager.GetString("Payments_Mode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pauschal ähnelt.
        /// </summary>
        internal static string Payments_ModeFlat {
            get {
                return ResourceManager.GetString("Payments_ModeFlat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pro Person ähnelt.
        /// </summary>
        internal static string Payments_ModePerPerson {
            get {
                return ResourceManager.GetString("Payments_ModePerPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reservierung öffnen ähnelt.
        /// </summary>
        internal static string Payments_OpenReservation {
            get {
                return ResourceManager.GetString("Payments_OpenReservation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlung zurückerstatten ähnelt.
        /// </summary>
        internal static string Payments_Refund {
            get {
                return ResourceManager.GetString("Payments_Refund", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie diese Zahlung wirklich zurückerstatten? Dieser Vorgang kann nicht rückgängig gemacht werden. ähnelt.
        /// </summary>
        internal static string Payments_RefundConfirm {
            get {
                return ResourceManager.GetString("Payments_RefundConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlung konnte nicht zurückerstattet werden. ähnelt.
        /// </summary>
        internal static string Payments_RefundFailed {
            get {
                return ResourceManager.GetString("Payments_RefundFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlung wurde erfolgreich zurückerstattet. ähnelt.
        /// </summary>
        internal static string Payments_RefundSuccess {
            get {
                return ResourceManager.GetString("Payments_RefundSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlung zurückerstatten ähnelt.
        /// </summary>
        internal static string Payments_RefundTitle {
            get {
                return ResourceManager.GetString("Payments_RefundTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlungserinnerung ähnelt.
        /// </summary>
        internal static string Payments_Reminder {
            get {
                return ResourceManager.GetString("Payments_Reminder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlungserinnerung in (Tagen) ähnelt.
        /// </summary>
        internal static string Payments_ReminderDays {
            get {
                return ResourceManager.GetString("Payments_ReminderDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rechnung konnte nicht gesendet werden. ähnelt.
        /// </summary>
        internal static string Payments_SendFailed {
            get {
                return ResourceManager.GetString("Payments_SendFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rechnung senden ähnelt.
        /// </summary>
        internal static string Payments_SendInvoice {
            get {
                return ResourceManager.GetString("Payments_SendInvoice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlungen ähnelt.
        /// </summary>
        internal static string Payments_Title {
            get {
                return ResourceManager.GetString("Payments_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fügen Sie Zahlungsanforderungen hinzu. ähnelt.
        /// </summary>
        internal static string Payments_Tooltip {
            get {
                return ResourceManager.GetString("Payments_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Transaktionshistorie ähnelt.
        /// </summary>
        internal static string Payments_TransactionHistory {
            get {
                return ResourceManager.GetString("Payments_TransactionHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeitraum ähnelt.
        /// </summary>
        internal static string Period {
            get {
                return ResourceManager.GetString("Period", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Personen ähnelt.
        /// </summary>
        internal static string Persons {
            get {
                return ResourceManager.GetString("Persons", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pax ähnelt.
        /// </summary>
        internal static string Persons_Short {
            get {
                return ResourceManager.GetString("Persons_Short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Telefon ähnelt.
        /// </summary>
        internal static string Phone {
            get {
                return ResourceManager.GetString("Phone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte wählen ähnelt.
        /// </summary>
        internal static string PleaseSelect {
            get {
                return ResourceManager.GetString("PleaseSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorschau ähnelt.
        /// </summary>
        internal static string Preview {
            get {
                return ResourceManager.GetString("Preview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hard-Block ähnelt.
        /// </summary>
        internal static string Preview_HardBlock {
            get {
                return ResourceManager.GetString("Preview_HardBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Monat ähnelt.
        /// </summary>
        internal static string Preview_MonthCount {
            get {
                return ResourceManager.GetString("Preview_MonthCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Monate ähnelt.
        /// </summary>
        internal static string Preview_MonthsCount {
            get {
                return ResourceManager.GetString("Preview_MonthsCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neue Öffnungszeiten ähnelt.
        /// </summary>
        internal static string Preview_NewOpeningHours {
            get {
                return ResourceManager.GetString("Preview_NewOpeningHours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Noch keine Daten vorhanden. ähnelt.
        /// </summary>
        internal static string Preview_NoData {
            get {
                return ResourceManager.GetString("Preview_NoData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Öffnungszeiten ähnelt.
        /// </summary>
        internal static string Preview_OpeningHours {
            get {
                return ResourceManager.GetString("Preview_OpeningHours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Soft-Block ähnelt.
        /// </summary>
        internal static string Preview_SoftBlock {
            get {
                return ResourceManager.GetString("Preview_SoftBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spezielle Öffnungszeiten ähnelt.
        /// </summary>
        internal static string Preview_SpecialHours {
            get {
                return ResourceManager.GetString("Preview_SpecialHours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Öffnungszeiten-Vorschau ähnelt.
        /// </summary>
        internal static string Preview_Title {
            get {
                return ResourceManager.GetString("Preview_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Drucken ähnelt.
        /// </summary>
        internal static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ktkt. / Notizen ähnelt.
        /// </summary>
        internal static string Print_Col_ContactNote {
            get {
                return ResourceManager.GetString("Print_Col_ContactNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erstellungsdatum ähnelt.
        /// </summary>
        internal static string Print_Col_Created {
            get {
                return ResourceManager.GetString("Print_Col_Created", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ZD ähnelt.
        /// </summary>
        internal static string Print_Col_Duration {
            get {
                return ResourceManager.GetString("Print_Col_Duration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ende ähnelt.
        /// </summary>
        internal static string Print_Col_End {
            get {
                return ResourceManager.GetString("Print_Col_End", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nr ähnelt.
        /// </summary>
        internal static string Print_Col_ResNr {
            get {
                return ResourceManager.GetString("Print_Col_ResNr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Raum-Nr. ähnelt.
        /// </summary>
        internal static string Print_Col_RoomNr {
            get {
                return ResourceManager.GetString("Print_Col_RoomNr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Start ähnelt.
        /// </summary>
        internal static string Print_Col_Start {
            get {
                return ResourceManager.GetString("Print_Col_Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Druckliste ähnelt.
        /// </summary>
        internal static string Print_List {
            get {
                return ResourceManager.GetString("Print_List", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anmerkung im Ausdruck ähnelt.
        /// </summary>
        internal static string Print_Note {
            get {
                return ResourceManager.GetString("Print_Note", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Seitenausrichtung ähnelt.
        /// </summary>
        internal static string Print_Orientation {
            get {
                return ResourceManager.GetString("Print_Orientation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Querformat ähnelt.
        /// </summary>
        internal static string Print_Orientation_Landscape {
            get {
                return ResourceManager.GetString("Print_Orientation_Landscape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hochformat ähnelt.
        /// </summary>
        internal static string Print_Orientation_Portrait {
            get {
                return ResourceManager.GetString("Print_Orientation_Portrait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Drucken ähnelt.
        /// </summary>
        internal static string Print_PrintList {
            get {
                return ResourceManager.GetString("Print_PrintList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reservierungen für ähnelt.
        /// </summary>
        internal static string Print_ReservationsFor {
            get {
                return ResourceManager.GetString("Print_ReservationsFor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gewünschte Funktionen ähnelt.
        /// </summary>
        internal static string Print_SelectFunctions {
            get {
                return ResourceManager.GetString("Print_SelectFunctions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Profil auswählen ähnelt.
        /// </summary>
        internal static string Print_SelectProfile {
            get {
                return ResourceManager.GetString("Print_SelectProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Löschen ähnelt.
        /// </summary>
        internal static string PrintProfiles_Delete {
            get {
                return ResourceManager.GetString("PrintProfiles_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie dieses Profil wirklich löschen? ähnelt.
        /// </summary>
        internal static string PrintProfiles_DeleteConfirm {
            get {
                return ResourceManager.GetString("PrintProfiles_DeleteConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Noch keine Druckprofile gespeichert. ähnelt.
        /// </summary>
        internal static string PrintProfiles_Empty {
            get {
                return ResourceManager.GetString("PrintProfiles_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neues Profil ähnelt.
        /// </summary>
        internal static string PrintProfiles_New {
            get {
                return ResourceManager.GetString("PrintProfiles_New", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Druckprofile ähnelt.
        /// </summary>
        internal static string PrintProfiles_Title {
            get {
                return ResourceManager.GetString("PrintProfiles_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Empfänger ähnelt.
        /// </summary>
        internal static string Recipient {
            get {
                return ResourceManager.GetString("Recipient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aktualisieren ähnelt.
        /// </summary>
        internal static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ablehnen ähnelt.
        /// </summary>
        internal static string Reject {
            get {
                return ResourceManager.GetString("Reject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bemerkung ähnelt.
        /// </summary>
        internal static string Remark {
            get {
                return ResourceManager.GetString("Remark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bemerkungen ähnelt.
        /// </summary>
        internal static string Remarks {
            get {
                return ResourceManager.GetString("Remarks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anfrage ähnelt.
        /// </summary>
        internal static string Request {
            get {
                return ResourceManager.GetString("Request", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte fügen Sie mindestens einen Termin hinzu. ähnelt.
        /// </summary>
        internal static string Res_AddAtLeastOneDate {
            get {
                return ResourceManager.GetString("Res_AddAtLeastOneDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle Termine wurden erfolgreich angepasst. ähnelt.
        /// </summary>
        internal static string Res_AllDatesAdjusted {
            get {
                return ResourceManager.GetString("Res_AllDatesAdjusted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alternative ähnelt.
        /// </summary>
        internal static string Res_Alternative {
            get {
                return ResourceManager.GetString("Res_Alternative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alternative wurde als Haupttisch festgelegt. ähnelt.
        /// </summary>
        internal static string Res_AltMadeMain {
            get {
                return ResourceManager.GetString("Res_AltMadeMain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alternative wurde entfernt. ähnelt.
        /// </summary>
        internal static string Res_AltRemoved {
            get {
                return ResourceManager.GetString("Res_AltRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zuweisen ähnelt.
        /// </summary>
        internal static string Res_Assign {
            get {
                return ResourceManager.GetString("Res_Assign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zugewiesen ähnelt.
        /// </summary>
        internal static string Res_Assigned {
            get {
                return ResourceManager.GetString("Res_Assigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auto-Zuweisung ähnelt.
        /// </summary>
        internal static string Res_AutoAssign {
            get {
                return ResourceManager.GetString("Res_AutoAssign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auto-Zuweisung fehlgeschlagen. ähnelt.
        /// </summary>
        internal static string Res_AutoAssignFailed {
            get {
                return ResourceManager.GetString("Res_AutoAssignFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auto-Zuweisung ähnelt.
        /// </summary>
        internal static string Res_AutoAssignment {
            get {
                return ResourceManager.GetString("Res_AutoAssignment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abbrechen ähnelt.
        /// </summary>
        internal static string Res_Cancel {
            get {
                return ResourceManager.GetString("Res_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dieser Termin ist storniert. ähnelt.
        /// </summary>
        internal static string Res_CanceledReadOnly {
            get {
                return ResourceManager.GetString("Res_CanceledReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stornierungsanzahl ähnelt.
        /// </summary>
        internal static string Res_CancellationCount {
            get {
                return ResourceManager.GetString("Res_CancellationCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stornierung rückgängig gemacht. Reservierungen sind jetzt wieder aktiv. ähnelt.
        /// </summary>
        internal static string Res_CancellationUndone {
            get {
                return ResourceManager.GetString("Res_CancellationUndone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Storniert ähnelt.
        /// </summary>
        internal static string Res_Cancelled {
            get {
                return ResourceManager.GetString("Res_Cancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grund: ähnelt.
        /// </summary>
        internal static string Res_CancelReason {
            get {
                return ResourceManager.GetString("Res_CancelReason", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle ändern ähnelt.
        /// </summary>
        internal static string Res_ChangeAll {
            get {
                return ResourceManager.GetString("Res_ChangeAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle Termine ändern ähnelt.
        /// </summary>
        internal static string Res_ChangeAllDates {
            get {
                return ResourceManager.GetString("Res_ChangeAllDates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontakt ändern ähnelt.
        /// </summary>
        internal static string Res_ChangeContactTitle {
            get {
                return ResourceManager.GetString("Res_ChangeContactTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Änderungen wurden erfolgreich übernommen. ähnelt.
        /// </summary>
        internal static string Res_ChangesApplied {
            get {
                return ResourceManager.GetString("Res_ChangesApplied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nur dieses Datum ändern ähnelt.
        /// </summary>
        internal static string Res_ChangeThisDateOnly {
            get {
                return ResourceManager.GetString("Res_ChangeThisDateOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nur diese ändern ähnelt.
        /// </summary>
        internal static string Res_ChangeThisOnly {
            get {
                return ResourceManager.GetString("Res_ChangeThisOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Check-in ähnelt.
        /// </summary>
        internal static string Res_CheckIn {
            get {
                return ResourceManager.GetString("Res_CheckIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die An welchem Ersatztisch möchten Sie einchecken? ähnelt.
        /// </summary>
        internal static string Res_CheckInAlt {
            get {
                return ResourceManager.GetString("Res_CheckInAlt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Check-in konnte nicht auf Ersatztisch stattfinden. ähnelt.
        /// </summary>
        internal static string Res_CheckInAltError {
            get {
                return ResourceManager.GetString("Res_CheckInAltError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Check-In wurde erfolgreich durchgeführt ähnelt.
        /// </summary>
        internal static string Res_CheckInError {
            get {
                return ResourceManager.GetString("Res_CheckInError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Check-in fehlgeschlagen. ähnelt.
        /// </summary>
        internal static string Res_CheckInFailed {
            get {
                return ResourceManager.GetString("Res_CheckInFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Check-out ähnelt.
        /// </summary>
        internal static string Res_CheckOut {
            get {
                return ResourceManager.GetString("Res_CheckOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Check-Out konnte nicht durchgeführt werden ähnelt.
        /// </summary>
        internal static string Res_CheckOutError {
            get {
                return ResourceManager.GetString("Res_CheckOutError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Check-out fehlgeschlagen. ähnelt.
        /// </summary>
        internal static string Res_CheckOutFailed {
            get {
                return ResourceManager.GetString("Res_CheckOutFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bestätigung fehlgeschlagen. ähnelt.
        /// </summary>
        internal static string Res_ConfirmationFailed {
            get {
                return ResourceManager.GetString("Res_ConfirmationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reservierung bestätigen ähnelt.
        /// </summary>
        internal static string Res_ConfirmReservation {
            get {
                return ResourceManager.GetString("Res_ConfirmReservation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bestetigung konnte nicht gesendet werden. ähnelt.
        /// </summary>
        internal static string Res_ConfirmSendError {
            get {
                return ResourceManager.GetString("Res_ConfirmSendError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehler bei der Suche von Kontakt. ähnelt.
        /// </summary>
        internal static string Res_ContactSearchError {
            get {
                return ResourceManager.GetString("Res_ContactSearchError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dieser Kontakt wird noch in Reservierungen verwendet. Locken Sie den Kontakt wenn benötigt vorher. ähnelt.
        /// </summary>
        internal static string Res_ContactUsedIn {
            get {
                return ResourceManager.GetString("Res_ContactUsedIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stornierungsrückgängig machen nicht möglich ähnelt.
        /// </summary>
        internal static string Res_CouldNotUndoCancellation {
            get {
                return ResourceManager.GetString("Res_CouldNotUndoCancellation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neuen Kontakt anlegen ähnelt.
        /// </summary>
        internal static string Res_CreateNewContact {
            get {
                return ResourceManager.GetString("Res_CreateNewContact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reservierung erstellen ähnelt.
        /// </summary>
        internal static string Res_CreateReservation {
            get {
                return ResourceManager.GetString("Res_CreateReservation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datum wird bereits angezeigt. ähnelt.
        /// </summary>
        internal static string Res_DateAlreadyInSeries {
            get {
                return ResourceManager.GetString("Res_DateAlreadyInSeries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datumsbereich gelöscht ähnelt.
        /// </summary>
        internal static string Res_DateRangeCleared {
            get {
                return ResourceManager.GetString("Res_DateRangeCleared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datum(e) ähnelt.
        /// </summary>
        internal static string Res_Dates {
            get {
                return ResourceManager.GetString("Res_Dates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datum(e) zur Serie hinzugefügt ähnelt.
        /// </summary>
        internal static string Res_DatesAddedToSeries {
            get {
                return ResourceManager.GetString("Res_DatesAddedToSeries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Termine wurden erfolgreich erstellt. ähnelt.
        /// </summary>
        internal static string Res_DatesCreated {
            get {
                return ResourceManager.GetString("Res_DatesCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Termin(e) waren bereits in der Warteliste und wurden nicht erneut hinzugefügt ähnelt.
        /// </summary>
        internal static string Res_DatesInWaitingList {
            get {
                return ResourceManager.GetString("Res_DatesInWaitingList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Termin(e) waren bereits in der Warteliste für diese Tische und wurden nicht erneut hinzugefügt ähnelt.
        /// </summary>
        internal static string Res_DatesInWaitingListTables {
            get {
                return ResourceManager.GetString("Res_DatesInWaitingListTables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datum(e) aus der Serie entfernt ähnelt.
        /// </summary>
        internal static string Res_DatesRemovedFromSeries {
            get {
                return ResourceManager.GetString("Res_DatesRemovedFromSeries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reservierung ablehnen ähnelt.
        /// </summary>
        internal static string Res_DeclineReservation {
            get {
                return ResourceManager.GetString("Res_DeclineReservation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kalender-Filter bearbeiten ähnelt.
        /// </summary>
        internal static string Res_EditFilter {
            get {
                return ResourceManager.GetString("Res_EditFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Änderungen an der Serie? ähnelt.
        /// </summary>
        internal static string Res_EditSeriesMessage {
            get {
                return ResourceManager.GetString("Res_EditSeriesMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Serie bearbeiten ähnelt.
        /// </summary>
        internal static string Res_EditSeriesTitle {
            get {
                return ResourceManager.GetString("Res_EditSeriesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail wurde nicht gesendet: ähnelt.
        /// </summary>
        internal static string Res_EmailSendError {
            get {
                return ResourceManager.GetString("Res_EmailSendError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail wurde gesendet ähnelt.
        /// </summary>
        internal static string Res_EmailSent {
            get {
                return ResourceManager.GetString("Res_EmailSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Suche verlassen ähnelt.
        /// </summary>
        internal static string Res_ExitSearch {
            get {
                return ResourceManager.GetString("Res_ExitSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gast angekommen ähnelt.
        /// </summary>
        internal static string Res_GuestArrived {
            get {
                return ResourceManager.GetString("Res_GuestArrived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gast eingecheckt ähnelt.
        /// </summary>
        internal static string Res_GuestCheckedIn {
            get {
                return ResourceManager.GetString("Res_GuestCheckedIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gast ausgecheckt ähnelt.
        /// </summary>
        internal static string Res_GuestCheckedOut {
            get {
                return ResourceManager.GetString("Res_GuestCheckedOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gast hat verlassen ähnelt.
        /// </summary>
        internal static string Res_GuestLeft {
            get {
                return ResourceManager.GetString("Res_GuestLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gast nicht gekommen ähnelt.
        /// </summary>
        internal static string Res_GuestNoShow {
            get {
                return ResourceManager.GetString("Res_GuestNoShow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Notiz verbergen ähnelt.
        /// </summary>
        internal static string Res_HideNote {
            get {
                return ResourceManager.GetString("Res_HideNote", resourceCulture);
            }
        }
    }
}
