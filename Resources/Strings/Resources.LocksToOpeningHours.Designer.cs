#pragma warning disable 1591

namespace ValreFen.Resources.Strings {
    
    
    internal partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to Bei Sperrungen mit Zeitangaben wird das Zeitfenster blockiert, nicht die einzelnen Plätze..
        /// </summary>
        internal static string Locks_ExpertMode_Info2 {
            get {
                return ResourceManager.GetString("Locks_ExpertMode_Info2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Soll eine Sperre Besonderheiten abbilden, die in der Planansicht nicht sichtbar werden, zum Beispiel besondere Umstände bei einem oder mehreren Tischen, kann dies in einer Sperre vermerkt werden und es erscheint ein entsprechendes Icon im Plan, wenn für ein Plätzs oder ein Zeitfenster im Plan mit der Maus darüber gefahren wird..
        /// </summary>
        internal static string Locks_ExpertMode_Info3 {
            get {
                return ResourceManager.GetString("Locks_ExpertMode_Info3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sperre bearbeiten.
        /// </summary>
        internal static string Locks_Header_Edit {
            get {
                return ResourceManager.GetString("Locks_Header_Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Neue Sperre.
        /// </summary>
        internal static string Locks_Header_New {
            get {
                return ResourceManager.GetString("Locks_Header_New", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Anfragen, Vormerkungen, Reservierungen.
        /// </summary>
        internal static string Locks_Incoming {
            get {
                return ResourceManager.GetString("Locks_Incoming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Von muss kleiner als Bis sein..
        /// </summary>
        internal static string Locks_InvalidTime {
            get {
                return ResourceManager.GetString("Locks_InvalidTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max. zeitgleiche Reservierungen.
        /// </summary>
        internal static string Locks_LimitConcurrent {
            get {
                return ResourceManager.GetString("Locks_LimitConcurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Anzahl muss größer als 0 sein..
        /// </summary>
        internal static string Locks_LimitError {
            get {
                return ResourceManager.GetString("Locks_LimitError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximale Reservierungen pro Zeitfenster (inkl. Anfragen, Vormerkungen, Reservierungen).
        /// </summary>
        internal static string Locks_LimitIncoming {
            get {
                return ResourceManager.GetString("Locks_LimitIncoming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fehler beim Laden der Sperren. Bitte kontaktieren Sie den Support.
        /// </summary>
        internal static string Locks_LoadError {
            get {
                return ResourceManager.GetString("Locks_LoadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Neue Sperre.
        /// </summary>
        internal static string Locks_NewLock {
            get {
                return ResourceManager.GetString("Locks_NewLock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keine Sperren vorhanden.
        /// </summary>
        internal static string Locks_NoLocks {
            get {
                return ResourceManager.GetString("Locks_NoLocks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keine Sperren in diesem Zeitraum.
        /// </summary>
        internal static string Locks_NoLocksInPeriod {
            get {
                return ResourceManager.GetString("Locks_NoLocksInPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alle Tage.
        /// </summary>
        internal static string Locks_NoSpecific {
            get {
                return ResourceManager.GetString("Locks_NoSpecific", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Online Sperren im Zeitraum:.
        /// </summary>
        internal static string Locks_OnlineLocks {
            get {
                return ResourceManager.GetString("Locks_OnlineLocks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zeitraum.
        /// </summary>
        internal static string Locks_Period {
            get {
                return ResourceManager.GetString("Locks_Period", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sperre gespeichert..
        /// </summary>
        internal static string Locks_Saved {
            get {
                return ResourceManager.GetString("Locks_Saved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fehler beim Speichern der Sperre. Bitte kontaktieren Sie den Support.
        /// </summary>
        internal static string Locks_SaveError {
            get {
                return ResourceManager.GetString("Locks_SaveError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alle markieren.
        /// </summary>
        internal static string Locks_SelectAll {
            get {
                return ResourceManager.GetString("Locks_SelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mindestens ein Tag muss ausgewählt sein..
        /// </summary>
        internal static string Locks_SelectAtLeastOneDay {
            get {
                return ResourceManager.GetString("Locks_SelectAtLeastOneDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte mindestens einen Eintrag auswählen.
        /// </summary>
        internal static string Locks_SelectToDelete {
            get {
                return ResourceManager.GetString("Locks_SelectToDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serien-Sperre.
        /// </summary>
        internal static string Locks_SeriesLock {
            get {
                return ResourceManager.GetString("Locks_SeriesLock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Im Plan alle Zeitfenster anzeigen.
        /// </summary>
        internal static string Locks_SetAllSlots {
            get {
                return ResourceManager.GetString("Locks_SetAllSlots", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Im Plan alle Zeitfenster auch darstellen, die für die Tische oder den Raum nicht passen.
        /// </summary>
        internal static string Locks_ShowAllSlots {
            get {
                return ResourceManager.GetString("Locks_ShowAllSlots", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Anzeigetext.
        /// </summary>
        internal static string Locks_ShowNote {
            get {
                return ResourceManager.GetString("Locks_ShowNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Einfacher Modus.
        /// </summary>
        internal static string Locks_SimpleMode {
            get {
                return ResourceManager.GetString("Locks_SimpleMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Es wird im Zeitraum kein Online Reservierung angeboten..
        /// </summary>
        internal static string Locks_SimpleMode_Concurrent {
            get {
                return ResourceManager.GetString("Locks_SimpleMode_Concurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Es werden im Zeitraum keine Anfragen, Vormerkungen und Reservierungen angenommen..
        /// </summary>
        internal static string Locks_SimpleMode_Incoming {
            get {
                return ResourceManager.GetString("Locks_SimpleMode_Incoming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sperre ist aktiv.
        /// </summary>
        internal static string Locks_SimpleMode_Info {
            get {
                return ResourceManager.GetString("Locks_SimpleMode_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vorwarnung bei Verstoß im Einzelbuchungstool.
        /// </summary>
        internal static string Locks_SoftLock {
            get {
                return ResourceManager.GetString("Locks_SoftLock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Soft Lock: Sperre mit Vorwarnung im Einzelbuchungstool möglich.
        /// </summary>
        internal static string Locks_SoftLockDescription {
            get {
                return ResourceManager.GetString("Locks_SoftLockDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gezielte Sperre.
        /// </summary>
        internal static string Locks_Specific {
            get {
                return ResourceManager.GetString("Locks_Specific", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In der gezielten Sperre wird gesperrt für:
        ///- einen oder mehrere bestimmte Tage (bitte Auswahl im Querformat siehe unten)
        ///- eine oder mehrere Raumgruppen ..
        /// </summary>
        internal static string Locks_Specific_Info1 {
            get {
                return ResourceManager.GetString("Locks_Specific_Info1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Soll für eine Gruppe nur ein Logiktisch gesperrt werden, kann dies am Ende der Grafik gewählt werden..
        /// </summary>
        internal static string Locks_Specific_Info2 {
            get {
                return ResourceManager.GetString("Locks_Specific_Info2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reine Tischsperre: der Tisch wird gesperrt, online kann weiterhin für diesen Tisch reserviert werden bzw. ist der Tisch im Internet auswählbar..
        /// </summary>
        internal static string Locks_Specific_Info3 {
            get {
                return ResourceManager.GetString("Locks_Specific_Info3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zeitbereich.
        /// </summary>
        internal static string Locks_TimeSlot {
            get {
                return ResourceManager.GetString("Locks_TimeSlot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bereiche gesperrt.
        /// </summary>
        internal static string Locks_Title {
            get {
                return ResourceManager.GetString("Locks_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sperre aktualisiert..
        /// </summary>
        internal static string Locks_Updated {
            get {
                return ResourceManager.GetString("Locks_Updated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wöchentlicher Sperr-Plan.
        /// </summary>
        internal static string Locks_Weekly {
            get {
                return ResourceManager.GetString("Locks_Weekly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wochenansicht.
        /// </summary>
        internal static string Locks_WeeklyGrid {
            get {
                return ResourceManager.GetString("Locks_WeeklyGrid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restaurant hinzufügen.
        /// </summary>
        internal static string Login_AddRestaurant {
            get {
                return ResourceManager.GetString("Login_AddRestaurant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to API-Version muss mindestens {0} sein, ist aber {1}. Bitte kontaktieren Sie den Support.
        /// </summary>
        internal static string Login_ApiVersionBlocked {
            get {
                return ResourceManager.GetString("Login_ApiVersionBlocked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to API-Version muss mindestens {0} sein, ist aber {1}.
        /// </summary>
        internal static string Login_ApiVersionWarning {
            get {
                return ResourceManager.GetString("Login_ApiVersionWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Veröffentlichung alter API-Version.
        /// </summary>
        internal static string Login_ApiVersionWarningTitle {
            get {
                return ResourceManager.GetString("Login_ApiVersionWarningTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nach Updates suchen.
        /// </summary>
        internal static string Login_CheckForUpdates {
            get {
                return ResourceManager.GetString("Login_CheckForUpdates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Verbindungsaufbau....
        /// </summary>
        internal static string Login_Connecting {
            get {
                return ResourceManager.GetString("Login_Connecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Support kontaktieren.
        /// </summary>
        internal static string Login_ContactSupport {
            get {
                return ResourceManager.GetString("Login_ContactSupport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aktuelle Version.
        /// </summary>
        internal static string Login_CurrentVersion {
            get {
                return ResourceManager.GetString("Login_CurrentVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restaurant löschen.
        /// </summary>
        internal static string Login_DeleteRestaurant {
            get {
                return ResourceManager.GetString("Login_DeleteRestaurant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sind Sie sicher, dass Sie das Restaurant &apos;{0}&apos; löschen möchten?.
        /// </summary>
        internal static string Login_DeleteRestaurantConfirm {
            get {
                return ResourceManager.GetString("Login_DeleteRestaurantConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatisches Login deaktivieren?.
        /// </summary>
        internal static string Login_DisableAutoLogin {
            get {
                return ResourceManager.GetString("Login_DisableAutoLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatisches Login aktivieren?.
        /// </summary>
        internal static string Login_EnableAutoLogin {
            get {
                return ResourceManager.GetString("Login_EnableAutoLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Letzte Version.
        /// </summary>
        internal static string Login_LatestVersion {
            get {
                return ResourceManager.GetString("Login_LatestVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fehler beim Laden der Restaurants..
        /// </summary>
        internal static string Login_LoadError {
            get {
                return ResourceManager.GetString("Login_LoadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Neu.
        /// </summary>
        internal static string Login_NewVersion {
            get {
                return ResourceManager.GetString("Login_NewVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kein aktiver Service für Gastronomie.
        /// </summary>
        internal static string Login_NoGastronomy {
            get {
                return ResourceManager.GetString("Login_NoGastronomy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nicht erreichbar.
        /// </summary>
        internal static string Login_NotReachable {
            get {
                return ResourceManager.GetString("Login_NotReachable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reload?.
        /// </summary>
        internal static string Login_Reload {
            get {
                return ResourceManager.GetString("Login_Reload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restaurant wird neu geladen....
        /// </summary>
        internal static string Login_ReloadingRestaurant {
            get {
                return ResourceManager.GetString("Login_ReloadingRestaurant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Erforderliche API-Version.
        /// </summary>
        internal static string Login_RequiredRestApi {
            get {
                return ResourceManager.GetString("Login_RequiredRestApi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Erforderliche Version.
        /// </summary>
        internal static string Login_RequiredVersion {
            get {
                return ResourceManager.GetString("Login_RequiredVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restaurant-Kompatibilität prüfen.
        /// </summary>
        internal static string Login_RestaurantCompatibility {
            get {
                return ResourceManager.GetString("Login_RestaurantCompatibility", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gespeichertes Restaurant wurde entfernt. Bitte kontaktieren Sie den Support..
        /// </summary>
        internal static string Login_RestaurantRemoved {
            get {
                return ResourceManager.GetString("Login_RestaurantRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Laden der Restaurantliste nicht möglich. Nutzen Sie &apos;Restaurant hinzufügen&apos;, falls gewünscht..
        /// </summary>
        internal static string Login_SomeIncompatible {
            get {
                return ResourceManager.GetString("Login_SomeIncompatible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-Mail versendet..
        /// </summary>
        internal static string Login_SupportEmailSent {
            get {
                return ResourceManager.GetString("Login_SupportEmailSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ein neues Update ist verfügbar..
        /// </summary>
        internal static string Login_UpdateAvailable {
            get {
                return ResourceManager.GetString("Login_UpdateAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update-Prüfung fehlgeschlagen. Bitte kontaktieren Sie den Support..
        /// </summary>
        internal static string Login_UpdateCheckFailed {
            get {
                return ResourceManager.GetString("Login_UpdateCheckFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Später.
        /// </summary>
        internal static string Login_UpdateLater {
            get {
                return ResourceManager.GetString("Login_UpdateLater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jetzt updaten.
        /// </summary>
        internal static string Login_UpdateNow {
            get {
                return ResourceManager.GetString("Login_UpdateNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Die Software ist auf dem neusten Stand..
        /// </summary>
        internal static string Login_UpToDate {
            get {
                return ResourceManager.GetString("Login_UpToDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Versionsinformationen konnten nicht abgerufen werden. Bitte kontaktieren Sie den Support..
        /// </summary>
        internal static string Login_VersionInfoError {
            get {
                return ResourceManager.GetString("Login_VersionInfoError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logout.
        /// </summary>
        internal static string Logout {
            get {
                return ResourceManager.GetString("Logout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nachricht.
        /// </summary>
        internal static string Message {
            get {
                return ResourceManager.GetString("Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reservierung.
        /// </summary>
        internal static string Message_DefaultSubject {
            get {
                return ResourceManager.GetString("Message_DefaultSubject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-Mail konnte nicht gesendet werden..
        /// </summary>
        internal static string Message_EmailSendFailed {
            get {
                return ResourceManager.GetString("Message_EmailSendFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;Freitext&gt;.
        /// </summary>
        internal static string Message_NoTemplate {
            get {
                return ResourceManager.GetString("Message_NoTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vorlage auswählen.
        /// </summary>
        internal static string Message_SelectTemplate {
            get {
                return ResourceManager.GetString("Message_SelectTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Senden fehlgeschlagen..
        /// </summary>
        internal static string Message_SendFailed {
            get {
                return ResourceManager.GetString("Message_SendFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nachricht senden.
        /// </summary>
        internal static string Message_SendMessage {
            get {
                return ResourceManager.GetString("Message_SendMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nachricht versendet..
        /// </summary>
        internal static string Message_Sent {
            get {
                return ResourceManager.GetString("Message_Sent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SMS konnte nicht gesendet werden..
        /// </summary>
        internal static string Message_SmsSendFailed {
            get {
                return ResourceManager.GetString("Message_SmsSendFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fehler beim Laden. Bitte kontaktieren Sie den Support..
        /// </summary>
        internal static string Messages_CouldNotLoad {
            get {
                return ResourceManager.GetString("Messages_CouldNotLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nachricht gelöscht..
        /// </summary>
        internal static string Messages_Deleted {
            get {
                return ResourceManager.GetString("Messages_Deleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fehler beim Löschen. Bitte kontaktieren Sie den Support..
        /// </summary>
        internal static string Messages_DeleteError {
            get {
                return ResourceManager.GetString("Messages_DeleteError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aus Outbox löschen.
        /// </summary>
        internal static string Messages_DeleteFromOutbox {
            get {
                return ResourceManager.GetString("Messages_DeleteFromOutbox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nachricht löschen?.
        /// </summary>
        internal static string Messages_DeleteMessage {
            get {
                return ResourceManager.GetString("Messages_DeleteMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-Mail-Details.
        /// </summary>
        internal static string Messages_EmailDetails {
            get {
                return ResourceManager.GetString("Messages_EmailDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keine Nachricht geladen..
        /// </summary>
        internal static string Messages_NoMessageLoaded {
            get {
                return ResourceManager.GetString("Messages_NoMessageLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kontakt öffnen.
        /// </summary>
        internal static string Messages_OpenContact {
            get {
                return ResourceManager.GetString("Messages_OpenContact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reservierung öffnen.
        /// </summary>
        internal static string Messages_OpenReservation {
            get {
                return ResourceManager.GetString("Messages_OpenReservation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ausstehend.
        /// </summary>
        internal static string Messages_Pending {
            get {
                return ResourceManager.GetString("Messages_Pending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reservierungs-ID.
        /// </summary>
        internal static string Messages_ReservationId {
            get {
                return ResourceManager.GetString("Messages_ReservationId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gesendet am.
        /// </summary>
        internal static string Messages_SentAt {
            get {
                return ResourceManager.GetString("Messages_SentAt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SMS-Details.
        /// </summary>
        internal static string Messages_SmsDetails {
            get {
                return ResourceManager.GetString("Messages_SmsDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status-Update erhalten.
        /// </summary>
        internal static string Messages_StatusReceivedAt {
            get {
                return ResourceManager.GetString("Messages_StatusReceivedAt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retourniert.
        /// </summary>
        internal static string MessageStatus_Bounce {
            get {
                return ResourceManager.GetString("MessageStatus_Bounce", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gepuffert.
        /// </summary>
        internal static string MessageStatus_Buffered {
            get {
                return ResourceManager.GetString("MessageStatus_Buffered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zugestellt.
        /// </summary>
        internal static string MessageStatus_Delivered {
            get {
                return ResourceManager.GetString("MessageStatus_Delivered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nicht zugestellt.
        /// </summary>
        internal static string MessageStatus_NotDelivered {
            get {
                return ResourceManager.GetString("MessageStatus_NotDelivered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Versendet.
        /// </summary>
        internal static string MessageStatus_Sent {
            get {
                return ResourceManager.GetString("MessageStatus_Sent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spam-Beschwerde.
        /// </summary>
        internal static string MessageStatus_SpamComplaint {
            get {
                return ResourceManager.GetString("MessageStatus_SpamComplaint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mobil.
        /// </summary>
        internal static string Mobile {
            get {
                return ResourceManager.GetString("Mobile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Verschieben.
        /// </summary>
        internal static string Move {
            get {
                return ResourceManager.GetString("Move", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zeit eine Stufe nach unten verschieben.
        /// </summary>
        internal static string MoveDown {
            get {
                return ResourceManager.GetString("MoveDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zeit eine Stufe nach oben verschieben.
        /// </summary>
        internal static string MoveUp {
            get {
                return ResourceManager.GetString("MoveUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Soll die Nachricht wirklich gelöscht werden?.
        /// </summary>
        internal static string Msg_DeleteConfirm {
            get {
                return ResourceManager.GetString("Msg_DeleteConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nachricht gelöscht.
        /// </summary>
        internal static string Msg_DeletedSuccess {
            get {
                return ResourceManager.GetString("Msg_DeletedSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fehler beim Löschen.
        /// </summary>
        internal static string Msg_DeleteError {
            get {
                return ResourceManager.GetString("Msg_DeleteError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to aus Outbox löschen.
        /// </summary>
        internal static string Msg_DeleteFromOutbox {
            get {
                return ResourceManager.GetString("Msg_DeleteFromOutbox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nachricht löschen?.
        /// </summary>
        internal static string Msg_DeleteTitle {
            get {
                return ResourceManager.GetString("Msg_DeleteTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ausgehende E-Mails (Outbox).
        /// </summary>
        internal static string Msg_EmailOutbox {
            get {
                return ResourceManager.GetString("Msg_EmailOutbox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-Mails.
        /// </summary>
        internal static string Msg_Emails {
            get {
                return ResourceManager.GetString("Msg_Emails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-Mail-Suchergebnis.
        /// </summary>
        internal static string Msg_EmailSearchResults {
            get {
                return ResourceManager.GetString("Msg_EmailSearchResults", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-Mail gesendet.
        /// </summary>
        internal static string Msg_EmailSent {
            get {
                return ResourceManager.GetString("Msg_EmailSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E.g. 424242.
        /// </summary>
        internal static string Msg_ExampleId {
            get {
                return ResourceManager.GetString("Msg_ExampleId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Z.B. Mustermann.
        /// </summary>
        internal static string Msg_ExampleName {
            get {
                return ResourceManager.GetString("Msg_ExampleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lade weitere....
        /// </summary>
        internal static string Msg_LoadingMore {
            get {
                return ResourceManager.GetString("Msg_LoadingMore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keine Nachrichten vorhanden..
        /// </summary>
        internal static string Msg_NoMessages {
            get {
                return ResourceManager.GetString("Msg_NoMessages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nummer.
        /// </summary>
        internal static string Msg_Number {
            get {
                return ResourceManager.GetString("Msg_Number", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Empfänger.
        /// </summary>
        internal static string Msg_Recipient {
            get {
                return ResourceManager.GetString("Msg_Recipient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reservierungsnummer.
        /// </summary>
        internal static string Msg_ResId {
            get {
                return ResourceManager.GetString("Msg_ResId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Die Suche nach Namen ist erst ab 3 Zeichen möglich..
        /// </summary>
        internal static string Msg_SearchByName {
            get {
                return ResourceManager.GetString("Msg_SearchByName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Die Suche nach ResID ist erst ab 3 Zeichen möglich..
        /// </summary>
        internal static string Msg_SearchByResId {
            get {
                return ResourceManager.GetString("Msg_SearchByResId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gesendet am.
        /// </summary>
        internal static string Msg_Sent {
            get {
                return ResourceManager.GetString("Msg_Sent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ausgehende SMS (Outbox).
        /// </summary>
        internal static string Msg_SmsOutbox {
            get {
                return ResourceManager.GetString("Msg_SmsOutbox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SMS-Suchergebnis.
        /// </summary>
        internal static string Msg_SmsSearchResults {
            get {
                return ResourceManager.GetString("Msg_SmsSearchResults", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SMS gesendet.
        /// </summary>
        internal static string Msg_SmsSent {
            get {
                return ResourceManager.GetString("Msg_SmsSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Betreff.
        /// </summary>
        internal static string Msg_Subject {
            get {
                return ResourceManager.GetString("Msg_Subject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nachricht.
        /// </summary>
        internal static string Msg_Title {
            get {
                return ResourceManager.GetString("Msg_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Typ.
        /// </summary>
        internal static string Msg_Type {
            get {
                return ResourceManager.GetString("Msg_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name darf nicht leer sein..
        /// </summary>
        internal static string NameRequired {
            get {
                return ResourceManager.GetString("NameRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aufsteller.
        /// </summary>
        internal static string NavMenu_Aufsteller {
            get {
                return ResourceManager.GetString("NavMenu_Aufsteller", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kontakte.
        /// </summary>
        internal static string NavMenu_Contacts {
            get {
                return ResourceManager.GetString("NavMenu_Contacts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dashboard.
        /// </summary>
        internal static string NavMenu_Dashboard {
            get {
                return ResourceManager.GetString("NavMenu_Dashboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hilfe.
        /// </summary>
        internal static string NavMenu_Help {
            get {
                return ResourceManager.GetString("NavMenu_Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wurden Sie ausgeloggt?.
        /// </summary>
        internal static string NavMenu_LoggedOut {
            get {
                return ResourceManager.GetString("NavMenu_LoggedOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logout.
        /// </summary>
        internal static string NavMenu_Logout {
            get {
                return ResourceManager.GetString("NavMenu_Logout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aktiven Benutzer ausloggen.
        /// </summary>
        internal static string NavMenu_LogoutUser {
            get {
                return ResourceManager.GetString("NavMenu_LogoutUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nachrichten.
        /// </summary>
        internal static string NavMenu_Messages {
            get {
                return ResourceManager.GetString("NavMenu_Messages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notizen.
        /// </summary>
        internal static string NavMenu_Notes {
            get {
                return ResourceManager.GetString("NavMenu_Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zahlung.
        /// </summary>
        internal static string NavMenu_Payment {
            get {
                return ResourceManager.GetString("NavMenu_Payment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reservierung.
        /// </summary>
        internal static string NavMenu_Reservations {
            get {
                return ResourceManager.GetString("NavMenu_Reservations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Einstellungen.
        /// </summary>
        internal static string NavMenu_Settings {
            get {
                return ResourceManager.GetString("NavMenu_Settings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Benutzer ausgeloggt.
        /// </summary>
        internal static string NavMenu_UserLoggedOut {
            get {
                return ResourceManager.GetString("NavMenu_UserLoggedOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Neu.
        /// </summary>
        internal static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Weiter.
        /// </summary>
        internal static string Next {
            get {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nein.
        /// </summary>
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keine Einträge gefunden.
        /// </summary>
        internal static string NoEntries {
            get {
                return ResourceManager.GetString("NoEntries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kein.
        /// </summary>
        internal static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notiz.
        /// </summary>
        internal static string Note {
            get {
                return ResourceManager.GetString("Note", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notizen.
        /// </summary>
        internal static string Notes {
            get {
                return ResourceManager.GetString("Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Löschen?.
        /// </summary>
        internal static string Notes_DeleteConfirm {
            get {
                return ResourceManager.GetString("Notes_DeleteConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ausstehende Erinnerung gelöscht..
        /// </summary>
        internal static string Notes_Deleted {
            get {
                return ResourceManager.GetString("Notes_Deleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fehler beim Löschen der Ausstehenden Erinnerung.
        /// </summary>
        internal static string Notes_DeleteError {
            get {
                return ResourceManager.GetString("Notes_DeleteError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Löschen.
        /// </summary>
        internal static string Notes_DeleteNote {
            get {
                return ResourceManager.GetString("Notes_DeleteNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notiz für &apos;{0}&apos; bearbeiten.
        /// </summary>
        internal static string Notes_EditNote {
            get {
                return ResourceManager.GetString("Notes_EditNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte Text eingeben.
        /// </summary>
        internal static string Notes_EnterText {
            get {
                return ResourceManager.GetString("Notes_EnterText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An diesem Tag sind bereits Notizen vorhanden. Sie können den Text überschreiben oder die Notizen zusammenführen..
        /// </summary>
        internal static string Notes_ExistsConfirm {
            get {
                return ResourceManager.GetString("Notes_ExistsConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An diesem Tag sind bereits Notizen vorhanden. Sie können den Text überschreiben oder die Notizen zusammenführen..
        /// </summary>
        internal static string Notes_Merge {
            get {
                return ResourceManager.GetString("Notes_Merge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notiz für &apos;{0}&apos; hinzufügen.
        /// </summary>
        internal static string Notes_NewNote {
            get {
                return ResourceManager.GetString("Notes_NewNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Es befinden sich in der Zukunft noch keine Notizen..
        /// </summary>
        internal static string Notes_NoFutureNotes {
            get {
                return ResourceManager.GetString("Notes_NoFutureNotes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An diesem Tag sind bereits Notizen vorhanden. Sie können den Text überschreiben oder die Notizen zusammenführen..
        /// </summary>
        internal static string Notes_Overwrite {
            get {
                return ResourceManager.GetString("Notes_Overwrite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sollen die Änderungen gespeichert werden?.
        /// </summary>
        internal static string Notes_SaveBeforeClose {
            get {
                return ResourceManager.GetString("Notes_SaveBeforeClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notiz gespeichert..
        /// </summary>
        internal static string Notes_Saved {
            get {
                return ResourceManager.GetString("Notes_Saved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &apos;{0}&apos; gespeichert..
        /// </summary>
        internal static string Notes_SavedFor {
            get {
                return ResourceManager.GetString("Notes_SavedFor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fehler beim Speichern der Notiz. Bitte kontaktieren Sie den Support.
        /// </summary>
        internal static string Notes_SaveError {
            get {
                return ResourceManager.GetString("Notes_SaveError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ausstehend.
        /// </summary>
        internal static string Notes_Splash {
            get {
                return ResourceManager.GetString("Notes_Splash", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ausstehende Erinnerung.
        /// </summary>
        internal static string Notes_SplashTooltip {
            get {
                return ResourceManager.GetString("Notes_SplashTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &apos;{0}&apos; Notizen.
        /// </summary>
        internal static string Notes_Title {
            get {
                return ResourceManager.GetString("Notes_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aktiviert die Erstellung der Kundenmail im iCal-Format (ics-Datei).
        /// </summary>
        internal static string Notifications_AttachIcs {
            get {
                return ResourceManager.GetString("Notifications_AttachIcs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zeit in Stunden, nach der sich die Reservierungsbestätigung erneut versendet wird, wenn die Reservierung nach der Bestätigung immer noch unbestätigt ist..
        /// </summary>
        internal static string Notifications_ConfirmationHours {
            get {
                return ResourceManager.GetString("Notifications_ConfirmationHours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Standard Absagebeschreibung.
        /// </summary>
        internal static string Notifications_DefaultCancellation {
            get {
                return ResourceManager.GetString("Notifications_DefaultCancellation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vorlage bearbeiten.
        /// </summary>
        internal static string Notifications_EditText {
            get {
                return ResourceManager.GetString("Notifications_EditText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reservierungsbestätigung nur an Kunde (deaktiviert die SMS).
        /// </summary>
        internal static string Notifications_EmailOnly {
            get {
                return ResourceManager.GetString("Notifications_EmailOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Betreff der E-Mail.
        /// </summary>
        internal static string Notifications_EmailSubject {
            get {
                return ResourceManager.GetString("Notifications_EmailSubject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-Mail-Text.
        /// </summary>
        internal static string Notifications_EmailText {
            get {
                return ResourceManager.GetString("Notifications_EmailText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wird User.Evt leer, geht zur Sicherheit gar nichts raus. Entweder gültige Nr oder Rsvs löschen..
        /// </summary>
        internal static string Notifications_Empty {
            get {
                return ResourceManager.GetString("Notifications_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aktiviert die Kundenerinnerung..
        /// </summary>
        internal static string Notifications_EnableFeedback {
            get {
                return ResourceManager.GetString("Notifications_EnableFeedback", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aktiviert die Erinnerung an die Reservierung im Eventkalender des Kunden. Die Erinnerung wird am gleichen Datum wie die Reservierung um 12 Uhr versendet..
        /// </summary>
        internal static string Notifications_EnableReminder {
            get {
                return ResourceManager.GetString("Notifications_EnableReminder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Senden des Feedbackmails nur für Checkedin(=2).
        /// </summary>
        internal static string Notifications_FeedbackCheckinOnly {
            get {
                return ResourceManager.GetString("Notifications_FeedbackCheckinOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zeit in Stunden, die nach Anwesenheit (=Status Checkin) des Kunden gewartet wird, bis das Feedbackmail versendet wird..
        /// </summary>
        internal static string Notifications_FeedbackDelay {
            get {
                return ResourceManager.GetString("Notifications_FeedbackDelay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Feedbackmail nur an Kunde, deaktiviert die SMS..
        /// </summary>
        internal static string Notifications_FeedbackEmailOnly {
            get {
                return ResourceManager.GetString("Notifications_FeedbackEmailOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zeit in Stunden, nach der sich die Reservierungsbestätigung an den Nutzer (Unternehmen) erneut versendet wird, wenn die Reservierung inerhalb dieses Zeitraums unbearbeitet ist..
        /// </summary>
        internal static string Notifications_ReservationDateHours {
            get {
                return ResourceManager.GetString("Notifications_ReservationDateHours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-Mail und SMS beim Eingang einer Online-Reservierung an den Kunden.
        /// </summary>
        internal static string Notifications_SendConfirmation {
            get {
                return ResourceManager.GetString("Notifications_SendConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Versendet eine E-Mail an alle hinterlegten Test-Accounts von Google (gilt nur für LIVE-Accounts).
        /// </summary>
        internal static string Notifications_SendToGoogle {
            get {
                return ResourceManager.GetString("Notifications_SendToGoogle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text der Reservierungs-SMS für den Kunden.
        /// </summary>
        internal static string Notifications_SmsText {
            get {
                return ResourceManager.GetString("Notifications_SmsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Benachrichtigungen.
        /// </summary>
        internal static string Notifications_Title {
            get {
                return ResourceManager.GetString("Notifications_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Folgende vordefinierten Variablen bzw. Platzhalter sind möglich: ::USR, ::REST, ::DST, ::TEL, ::MOB, ::UEM, ::ZIM, ::PRSLOGO, ::PRSFOOTER, ::VAT, ::PHONE, ::LINK, ::PRECNO, ::ALREADYCONF und ::LINKICAL..
        /// </summary>
        internal static string Notifications_VariablesHint {
            get {
                return ResourceManager.GetString("Notifications_VariablesHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nummer.
        /// </summary>
        internal static string Number {
            get {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to von.
        /// </summary>
        internal static string of {
            get {
                return ResourceManager.GetString("of", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Online.
        /// </summary>
        internal static string Online {
            get {
                return ResourceManager.GetString("Online", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Platz zuweisen und bestätigen.
        /// </summary>
        internal static string Online_AssignAndConfirm {
            get {
                return ResourceManager.GetString("Online_AssignAndConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Autom. Platzvorschläge.
        /// </summary>
        internal static string Online_AutoAssign {
            get {
                return ResourceManager.GetString("Online_AutoAssign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Canceled.
        /// </summary>
        internal static string Online_Canceled {
            get {
                return ResourceManager.GetString("Online_Canceled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bestätigen.
        /// </summary>
        internal static string Online_Confirm {
            get {
                return ResourceManager.GetString("Online_Confirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reservierung konnte nicht bestätigt werden. Bitte versuchen Sie es erneut..
        /// </summary>
        internal static string Online_ConfirmFailed {
            get {
                return ResourceManager.GetString("Online_ConfirmFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alle als gesehen markieren.
        /// </summary>
        internal static string Online_MarkAllSeen {
            get {
                return ResourceManager.GetString("Online_MarkAllSeen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Als gesehen markieren.
        /// </summary>
        internal static string Online_MarkAsSeen {
            get {
                return ResourceManager.GetString("Online_MarkAsSeen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alle Reservierungen als gesehen markiert..
        /// </summary>
        internal static string Online_MarkedAllSeen {
            get {
                return ResourceManager.GetString("Online_MarkedAllSeen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reservierung als gesehen markiert..
        /// </summary>
        internal static string Online_MarkedAsSeen {
            get {
                return ResourceManager.GetString("Online_MarkedAsSeen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Einige Reservierungen als gesehen markiert..
        /// </summary>
        internal static string Online_MarkedPartially {
            get {
                return ResourceManager.GetString("Online_MarkedPartially", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Konnte nicht als gesehen markiert werden. Bitte versuchen Sie es erneut..
        /// </summary>
        internal static string Online_MarkFailed {
            get {
                return ResourceManager.GetString("Online_MarkFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keine Stornierungen.
        /// </summary>
        internal static string Online_NoCanceled {
            get {
                return ResourceManager.GetString("Online_NoCanceled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tischverkettung notwendig.
        /// </summary>
        internal static string Online_NoTableCombination {
            get {
                return ResourceManager.GetString("Online_NoTableCombination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keine unbestätigten Reservierungen vorhanden.
        /// </summary>
        internal static string Online_NoUnconfirmed {
            get {
                return ResourceManager.GetString("Online_NoUnconfirmed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ablehnen.
        /// </summary>
        internal static string Online_Reject {
            get {
                return ResourceManager.GetString("Online_Reject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reservierung konnte nicht abgelehnt werden. Bitte versuchen Sie es erneut..
        /// </summary>
        internal static string Online_RejectFailed {
            get {
                return ResourceManager.GetString("Online_RejectFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Online Reservierungen.
        /// </summary>
        internal static string Online_Reservations {
            get {
                return ResourceManager.GetString("Online_Reservations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Im Plan anzeigen.
        /// </summary>
        internal static string Online_ShowInPlan {
            get {
                return ResourceManager.GetString("Online_ShowInPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sonderzeit hinzufügen.
        /// </summary>
        internal static string OpeningHours_AddSpecialDay {
            get {
                return ResourceManager.GetString("OpeningHours_AddSpecialDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ein Eintrag mit diesem Beginn/Ende existiert bereits..
        /// </summary>
        internal static string OpeningHours_AlreadyExists {
            get {
                return ResourceManager.GetString("OpeningHours_AlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Schlusszeit.
        /// </summary>
        internal static string OpeningHours_CloseTime {
            get {
                return ResourceManager.GetString("OpeningHours_CloseTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uhrzeiten von Betrieb auswählen.
        /// </summary>
        internal static string OpeningHours_CopyFromExisting {
            get {
                return ResourceManager.GetString("OpeningHours_CopyFromExisting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Neue Uhrzeiten in alle anderen Tage kopieren.
        /// </summary>
        internal static string OpeningHours_CopyTemplate {
            get {
                return ResourceManager.GetString("OpeningHours_CopyTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Betriebszeit erstellt..
        /// </summary>
        internal static string OpeningHours_Created {
            get {
                return ResourceManager.GetString("OpeningHours_Created", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} Datensätze gelöscht..
        /// </summary>
        internal static string OpeningHours_DeletedCount {
            get {
                return ResourceManager.GetString("OpeningHours_DeletedCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Betriebszeiten in Woche löschen.
        /// </summary>
        internal static string OpeningHours_DeletePeriods {
            get {
                return ResourceManager.GetString("OpeningHours_DeletePeriods", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Betriebszeiten dieser Woche löschen?.
        /// </summary>
        internal static string OpeningHours_DeletePeriodsConfirm {
            get {
                return ResourceManager.GetString("OpeningHours_DeletePeriodsConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diese Ausnahme löschen.
        /// </summary>
        internal static string OpeningHours_DeleteSpecial {
            get {
                return ResourceManager.GetString("OpeningHours_DeleteSpecial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diese Woche löschen.
        /// </summary>
        internal static string OpeningHours_DeleteWeek {
            get {
                return ResourceManager.GetString("OpeningHours_DeleteWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bearbeiten.
        /// </summary>
        internal static string OpeningHours_EditSpecial {
            get {
                return ResourceManager.GetString("OpeningHours_EditSpecial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ausnahmen bearbeiten.
        /// </summary>
        internal static string OpeningHours_EditWeek {
            get {
                return ResourceManager.GetString("OpeningHours_EditWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nichts zu sehen..
        /// </summary>
        internal static string OpeningHours_Empty {
            get {
                return ResourceManager.GetString("OpeningHours_Empty", resourceCulture);
            }
        }
    }
}
