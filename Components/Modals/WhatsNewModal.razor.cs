/*
 * Shows a changelog dialog listing the app versions a user has not yet seen, and remembers in
 * local storage which app version was last acknowledged. The component renders a ModalBase<bool>
 * whose header, body and footer are built from the fragments below, and keeps a reference to it so
 * the public methods can open it. ShouldShowAsync and Show both read the stored version and
 * compare it with the running app version through CompareVersions; Show also filters the static
 * AllEntries list into entriesToShow, which the body fragment renders. ShowAll opens the same
 * dialog with every entry and leaves storage untouched. The dialog can only open after the
 * component has rendered once, because MBase is assigned during rendering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Maui.ApplicationModel;
using ValreFen.Components.Services;

namespace ValreFen.Components.Modals {

    /// <summary>
    /// Renders nothing of its own apart from the wrapped modal; callers drive it through
    /// ShouldShowAsync, Show and ShowAll.
    /// </summary>
    public class WhatsNewModal : ComponentBase {

        /// <summary>
        /// Localized UI strings, looked up by key in the header, body section titles and the OK
        /// button.
        /// </summary>
        [Inject] LocalizationService L { get; set; } = null!;
        /// <summary>
        /// Holds the last seen version under LastVersionKey between app runs.
        /// </summary>
        [Inject] ILocalStorageService LocalStorage { get; set; } = null!;
        
        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it stays null until the first render
        /// and any call to Show or ShowAll before that would fail.
        /// </summary>
        private ModalBase<bool> MBase = null!;
        /// <summary>
        /// Filled by Show or ShowAll before the modal opens and read by RenderBody; starts empty so
        /// a render before either call shows an empty body.
        /// </summary>
        private List<ChangelogEntry> entriesToShow = new();

        #region Rendering

        /// <summary>
        /// Passes the three fragment methods as delegates, so ModalBase calls them whenever it
        /// renders and they always read the current entriesToShow.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ModalBase<bool>>(0);
            builder.AddComponentParameter(1, "Class", "modal--md");
            builder.AddComponentParameter(2, "Header", (RenderFragment)RenderHeader);
            builder.AddComponentParameter(3, "Body", (RenderFragment)RenderBody);
            builder.AddComponentParameter(4, "Footer", (RenderFragment)RenderFooter);
            // Captures the ModalBase instance so Show, ShowAll and Close can call its Show and
            // SetResult methods.
            builder.AddComponentReferenceCapture(5, value => MBase = (ModalBase<bool>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Kopfzeile mit Titel und aktueller Version
        /// </summary>
        private void RenderHeader(RenderTreeBuilder builder)
        {
            // The icon is inserted as raw markup, while the title and version below go through
            // AddContent and are therefore HTML-encoded.
            builder.AddMarkupContent(0, "<i class=\"mdi mdi-gift-outline\"></i> ");
            builder.AddContent(1, L["WhatsNew_Title"]);
            builder.AddContent(2, " - v");
            builder.AddContent(3, CurrentVersion);
        }

        /// <summary>
        /// Liste der Versionen mit Features und Bugfixes
        /// </summary>
        private void RenderBody(RenderTreeBuilder builder)
        {
            // Sequence numbers repeat on each pass of the loop; within the loop they stay fixed so
            // Blazor's diffing can match the same structure across entries.
            foreach (var entry in entriesToShow)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "changelog-entry");

                builder.OpenElement(2, "h3");
                builder.AddContent(3, "v");
                builder.AddContent(4, entry.Version);
                builder.AddContent(5, " ");
                builder.OpenElement(6, "small");
                builder.AddAttribute(7, "class", "muted");
                builder.AddContent(8, "(");
                // Date is the plain string from the entry and is shown as written, without any
                // date parsing or formatting.
                builder.AddContent(9, entry.Date);
                builder.AddContent(10, ")");
                builder.CloseElement();
                builder.CloseElement();

                // The features heading and list are emitted only when the entry has at least one
                // feature, so entries built with Array.Empty get no empty section; a null array
                // here would throw.
                if (entry.Features.Any())
                {
                    builder.OpenElement(11, "h4");
                    builder.AddMarkupContent(12, "<i class=\"mdi mdi-star\"></i> ");
                    builder.AddContent(13, L["WhatsNew_Features"]);
                    builder.CloseElement();
                    builder.OpenElement(14, "ul");
                    foreach (var feature in entry.Features)
                    {
                        builder.OpenElement(15, "li");
                        builder.AddContent(16, feature);
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }

                // Same rule as for features: the bugfix section appears only when the array is
                // non-empty.
                if (entry.Bugfixes.Any())
                {
                    builder.OpenElement(17, "h4");
                    builder.AddMarkupContent(18, "<i class=\"mdi mdi-bug\"></i> ");
                    builder.AddContent(19, L["WhatsNew_Bugfixes"]);
                    builder.CloseElement();
                    builder.OpenElement(20, "ul");
                    foreach (var bugfix in entry.Bugfixes)
                    {
                        builder.OpenElement(21, "li");
                        builder.AddContent(22, bugfix);
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }

                // Closes the changelog-entry div opened at the start of this loop iteration.
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Fußzeile mit OK-Button
        /// </summary>
        private void RenderFooter(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "modal-footer-right");
            builder.OpenElement(2, "button");
            builder.AddAttribute(3, "class", "btn btn-primary");
            // Clicking OK calls Close, which completes the pending MBase.Show task with true.
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
            builder.AddContent(5, L["OK"]);
            builder.CloseElement();
            builder.CloseElement();
        }

        #endregion

        #region Changelog Data

        /// <summary>
        /// Static changelog data shared by every instance. The order of this list does not matter
        /// for display, because Show and ShowAll both re-sort it with VersionComparer. Versions
        /// must be dot-separated numbers for CompareVersions to order them meaningfully.
        /// </summary>
        private static readonly List<ChangelogEntry> AllEntries = new()
        {
            new ChangelogEntry(
                Version: "5.0.33.0",
                Date: "2026-03-19",
                Features: new[]
                {
                    "Berechtigungsmeldung zeigt jetzt den aktuellen Benutzernamen an"
                },
                Bugfixes: new[]
                {
                    "Belegungsplan: Darstellungsfehler in der Warteliste nach dem Verschieben einer Reservierung behoben",
                    "Belegungsplan: Kreditkarten-Status bleibt beim Verschieben einer Reservierung erhalten",
                    "Belegungsplan: Bestätigte Online-Reservierungen werden jetzt sofort in der Ansicht aktualisiert",
                    "Bestätigung: Vorlagen-Kontextmenü wurde in seltenen Fällen doppelt angezeigt",
                    "Einstellungen: Korrektur der Bestätigungsmeldung beim Löschen von Sondertagen",
                    "Suche: Warteliste wird bei globaler Suche und Datumsbereich-Filter korrekt angezeigt"
                }
            ),
            new ChangelogEntry(
                Version: "5.0.32.0",
                Date: "2026-03-16",
                Features: new[]
                {
                    "Belegungsplan: 'Erstellt am' wird im Reservierungstooltip angezeigt",
                    "Belegungsplan: Flags im Block sind jetzt immer sichtbar und etwas breiter",
                    "Dashboard: Tour startet jetzt automatisch wenn von der Hilfe-Seite gestartet",
                    "Allgemein: Kopieren, Einfügen und Ausschneiden per Rechtsklick-Kontextmenü",
                    "Einstellungen: Vorwahlen als sortierbare Liste mit Drag & Drop, Hinzufügen und Löschen",
                    "Einstellungen: Erste Vorwahl in der Liste ist automatisch der Standard",
                    "Function: Equipment-Kapitel unterstützt jetzt Menge und Preis (wie Menü/Getränke)",
                    "Kontakte: Mobilnummer und Email sind in der Kontaktliste als Links klickbar",
                    "Liste: Wenn alle Tische eines Raums zugewiesen sind, wird nur der Raumname angezeigt",
                    "Liste: Nachname im Listenausdruck wird fett dargestellt",
                    "Liste: Zeilenumbrüche in Bemerkungen werden im Ausdruck korrekt angezeigt",
                    "Liste: Startzeit wird bei eingetroffenen Gästen durchgestrichen, beide Zeiten bei gegangenen Gästen",
                    "Liste: Einheitlicher Tooltip auf Icons und abgeschnittenen Bemerkungen mit allen Infos",
                    "Listenausdruck: Neue Spalten 'Anrede + Name' und 'Bemerkung + Flags'",
                    "Listenausdruck: Tischspalte hat jetzt eine Mindestbreite",
                    "Login: Update-Hinweis wird als Banner auf der Login-Seite angezeigt",
                    "Neue Reservierung: Cursor springt automatisch ins Namensfeld",
                    "Online-Sperren: Zeitraum frei wählbar mit Von/Bis-Datum statt fixem Zeitraum",
                    "Payment: Benutzername wird im Transaktionsverlauf angezeigt (API-Fix)",
                    "Payment: Reservierung öffnen funktioniert jetzt auch auf der Payment-Seite",
                    "Payment: Payment ID kann kopiert werden",
                    "Tagesnotiz: Splash-Popup wird jetzt rot und größer hervorgehoben",
                    "Warteliste: Maximale Höhe reduziert, damit mehr Platz für Tische bleibt"
                },
                Bugfixes: new[]
                {
                    "Filter: Warteliste-Filter lieferte keine Ergebnisse bei Datumsbereich",
                    "Drucken: Reservierungsliste war leer wenn Storno-Filter aktiv war",
                    "Login: Anmeldedialog erscheint jetzt zuverlässig nach Abmeldung"
                }
            ),
            new ChangelogEntry(
                Version: "5.0.29.0",
                Date: "2026-02-19",
                Features: new[]
                {
                    "Function: Blöcke von bestehender Reservierung kopieren",
                    "Function: Zeilenumbrüche bei Speisen/Getränke und allen Textfeldern",
                    "Filter: Heute erstellte Reservierungen filtern (ab API 1.1.3.7)",
                    "Filter: Personenanzahl-Filter",
                    "Suche: Reservierungen nach ID suchen (ab API 1.1.3.7)",
                    "Belegungsplan: Bestätigungsdialog bei 'Alle zuweisen'",
                    "Belegungsplan: Alternative Reservierungen werden mit orangem Hintergrund (beim Namen) hervorgehoben",
                    "Belegungsplan: App-Provider (z.B. Google) wird im Reservierungsbalken angezeigt",
                    "Belegungsplan: Überbelegung wird mit gelbem Hintergrund (statt orange) hervorgehoben",
                    "Reservierungsansicht: Getrennte Badges für Online und Storno",
                    "Neue Einstellung: Online Widget",
                    "Storno: Email- und SMS-Texte können vor dem Versand bearbeitet werden",
                    "Kontextmenü: ESC-Taste schließt das Menü",
                    "Pflichtfelder: Roter Rahmen verschwindet automatisch bei ausgefüllten Feldern",
                    "Pflichtfelder: Regel 'Email oder Telefon' wird jetzt korrekt berücksichtigt",
                    "Pflichtfelder: Personen ist jetzt immer ein Pflichtfeld"
                },
                Bugfixes: new[]
                {
                    "Belegungsplan: Personen und Name im Block verschwinden nicht mehr bei wenig Platz",
                    "Online-Reservierung: Bestätigen und Zuweisen wechselt nicht mehr in die Listenansicht",
                    "Serien-Reservierung: Wartelisten-Info wird nicht mehr unnötig angezeigt",
                    "Function: '+ Function' Button verschwindet nicht mehr nach sofortigem Schließen",
                    "Filter: Function-Filter funktioniert jetzt auch mit Datumsbereich",
                    "Abmelden: Gastro-Abmeldung räumt jetzt auch den User-Token auf",
                    "Neue Reservierung: Personenanzahl wird nicht mehr vorausgefüllt"
                }
            ),
            new ChangelogEntry(
                Version: "5.0.16.0",
                Date: "2026-01-19",
                Features: Array.Empty<string>(),
                Bugfixes: new[]
                {
                    "Reservierung: Vorwahl wurde unter Umständen beim erneuten Öffnen mit dem Default angezeigt",
                    "Verbindungsstatus: SSE Banner erscheint erst nach 30 Sekunden Verbindungsverlust (Selretor Live Service)",
                    "iOS: auf manchen Geräten kam es zu einem Absturz bei SSE-Events im Hintergrund"
                }
            ),
            new ChangelogEntry(
                Version: "5.0.13.0",
                Date: "2026-01-13",
                Features: Array.Empty<string>(),
                Bugfixes: new[]
                {
                    "Dashboard: Peak-Zeiten gruppiert Reservierungen jetzt korrekt in 15-Min-Slots",
                    "Dashboard: Zeitraum-Charts zeigen jetzt konsistente Gesamtzahlen",
                    "Dashboard: Walk-Ins und Warteliste werden jetzt in allen Charts berücksichtigt",
                    "Textvorlagen: Fehlende Übersetzungen ergänzt",
                    "Kalenderansicht: Serien-Änderungen von anderen Clients werden jetzt immer korrekt aktualisiert",
                    "Online-Limits: Änderungen an Slots werden jetzt korrekt gespeichert"
                }
            ),
            new ChangelogEntry(
                Version: "5.0.12.0",
                Date: "2026-01-12",
                Features: new[]
                {
                    "Einstellungen: Anrede-Feld im Eingabebereich ein-/ausblendbar",
                    "Serien: Context-Menü-Aktionen fragen jetzt nach 'Für alle Termine?'",
                    "Serien: SSE-Synchronisation für Echtzeit-Updates aller Serien-Termine"
                },
                Bugfixes: new[]
                {
                    "Serien: Änderungen im Eingabebereich löschten die gesamte Serie (kritisch)",
                    "Serien: Drag-to-Warteliste für alle Termine verursachte Fehler",
                    "Serien: Verschieben/Alternative per Context-Menü wurde nicht auf alle Termine angewendet",
                    "Öffnungszeiten: Checkbox-Text 'Sperrstunde/Max-Dauer' auf Mobile nicht mehr ausgeblendet"
                }
            ),
            new ChangelogEntry(
                Version: "5.0.11.0",
                Date: "2026-01-11",
                Features: new[]
                {
                    "Hilfe: Feedback, Feature-Wünsche und Bugs direkt aus der App senden"
                },
                Bugfixes: new[]
                {
                    "Sonderöffnungszeiten: Anzeige-Alignment und Standard-Sperrstunde korrigiert"
                }
            ),
            new ChangelogEntry(
                Version: "5.0.10.0",
                Date: "2026-01-10",
                Features: new[]
                {
                    "Dashboard komplett überarbeitet: Neues kompaktes Design, bessere Performance, Hilfe-Button mit Tour"
                },
                Bugfixes: new[]
                {
                    "Dashboard: Diverse Chart-Bugfixes (Y-Achse, Neuzeichnung, Legenden)"
                }
            ),
            new ChangelogEntry(
                Version: "5.0.9.0",
                Date: "2026-01-07",
                Features: new[]
                {
                    "Dashboard: Vergleichsfunktion, Echtzeit-Updates, neues UI-Design",
                    "Widget für Online-Reservierungen in den Einstellungen",
                    "Serien-Reservierungen um neue Termine erweiterbar",
                    "Belegungsplan: ESC bricht Drag ab, Check-Icon für Bestätigungen",
                    "Öffnungszeiten: Sperrstunde und Max-Dauer optional"
                },
                Bugfixes: new[]
                {
                    "Dashboard: Diverse Bugfixes (Animationen, Gäste-Status, Storno-Pfeile)",
                    "Belegungsplan: Drag & Drop im Endbereich repariert",
                    "Serien: Speichern und Entfernen von Terminen korrigiert",
                    "Öffnungszeiten: Zeitslots und Drag-Bereich verbessert",
                    "App-Freeze nach Browser-Reload behoben"
                }
            )
        };

        /// <summary>
        /// One changelog block; Features and Bugfixes must be non-null arrays because RenderBody
        /// calls Any on them.
        /// </summary>
        public record ChangelogEntry(string Version, string Date, string[] Features, string[] Bugfixes);

        #endregion

        #region Version Tracking

        /// <summary>
        /// Key für LocalStorage speichern der letzten gesehenen Version
        /// </summary>
        private static string LastVersionKey => "lastSeenAppVersion";

        /// <summary>
        /// Aktuelle App-Version
        /// </summary>
        private static string CurrentVersion => AppInfo.Current.VersionString;

        /// <summary>
        /// Prüft ob What's New angezeigt werden soll
        /// </summary>
        public async Task<bool> ShouldShowAsync()
        {
            // A null or empty value means nothing has been stored yet, which is treated as first
            // use.
            string? lastSeenVersion = await LocalStorage.GetItemAsStringAsync(LastVersionKey);

            // Erste Nutzung - wird angezeigt
            if (string.IsNullOrEmpty(lastSeenVersion))
                return true;

            // Prüfen ob neue Version
            return CompareVersions(lastSeenVersion, CurrentVersion) < 0;
        }

        /// <summary>
        /// Zeigt What's New und aktualisiert die gespeicherte Version
        /// </summary>
        public async Task<bool> Show()
        {
            // Prüfen welche Versionen noch nicht gesehen wurden
            string? lastSeenVersion = await LocalStorage.GetItemAsStringAsync(LastVersionKey);
            // Falls back to "0.0.0" only when nothing is stored, so every entry in AllEntries
            // compares as newer. An empty stored string is not replaced, but it parses to a single
            // zero part and gives the same result.
            string lastVersion = lastSeenVersion ?? "0.0.0";

            entriesToShow = AllEntries
                .Where(e => CompareVersions(lastVersion, e.Version) < 0)
                .OrderByDescending(e => e.Version, new VersionComparer())
                .ToList();

            // When no entry is newer, for example an update that has no changelog entry, the
            // current version is stored without opening the dialog. This stops ShouldShowAsync
            // from reporting true again for this version.
            if (!entriesToShow.Any())
            {
                // Keine neuen Versionen - direkt Version speichern
                await LocalStorage.SetItemAsStringAsync(LastVersionKey, CurrentVersion);
                // Returns true, the same value a click on OK produces, so callers need not tell
                // this case apart from a shown and confirmed dialog.
                return true;
            }

            // Waits until the modal produces a result, normally true from the OK button through
            // Close. The stored version is updated only after this await returns.
            bool result = await MBase.Show();

            // Version als gesehen markieren
            await LocalStorage.SetItemAsStringAsync(LastVersionKey, CurrentVersion);

            // Returns whatever the modal reported; the stored version has already been set to
            // CurrentVersion by then, whatever that result was.
            return result;
        }

        /// <summary>
        /// Zeigt What's New manuell (alle Updates)
        /// </summary>
        public async Task<bool> ShowAll()
        {
            // Alle Versionen anzeigen
            entriesToShow = AllEntries
                .OrderByDescending(e => e.Version, new VersionComparer())
                .ToList();

            // Shows every entry, newest first, and neither reads nor writes the stored version, so
            // it does not affect when Show appears next.
            return await MBase.Show();
        }

        /// <summary>
        /// Schließt den Dialog
        /// </summary>
        private void Close()
        {
            // Completes the task returned by MBase.Show with true; this is the only result this
            // component sets itself.
            MBase.SetResult(true);
        }

        /// <summary>
        /// Vergleicht zwei Versionsstrings
        /// </summary>
        private static int CompareVersions(string v1, string v2)
        {
            var parts1 = v1.Replace("\"", "").Split('.').Select(s => int.TryParse(s, out var n) ? n : 0).ToArray();
            // The second argument is split without removing quotes. Callers pass either
            // CurrentVersion or an entry version here.
            var parts2 = v2.Split('.').Select(s => int.TryParse(s, out var n) ? n : 0).ToArray();

            for (int i = 0; i < Math.Max(parts1.Length, parts2.Length); i++)
            {
                int p1 = i < parts1.Length ? parts1[i] : 0;
                int p2 = i < parts2.Length ? parts2[i] : 0;

                if (p1 != p2)
                    return p1.CompareTo(p2);
            }

            // Zero means all compared parts are equal, including when both strings are empty or
            // fully non-numeric.
            return 0;
        }

        private class VersionComparer : IComparer<string>
        {
            public int Compare(string? x, string? y)
            {
                // Null inputs are treated as "0", so they sort below any real version instead of
                // throwing inside Split.
                return CompareVersions(x ?? "0", y ?? "0");
            }
        }

        #endregion
    }
}
