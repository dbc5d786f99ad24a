/*
 * Defines the notification type codes 0 to 8 and turns a nullable int code into a German display
 * name or a Material Design icon class. Both lookups cast enum members to int, so the int values
 * must stay aligned with the codes stored and sent elsewhere.
 */
using System;

namespace ValreFen.Components.Helper
{
    /// <summary>
    /// Zentrale Helper-Klasse für Benachrichtigungstypen.
    /// </summary>
    public static class NotificationTypeHelper
    {
        /// <summary>
        /// Zentrale NotificationType-Enumeration.
        /// </summary>
        public enum Type : int
        {
            /// <summary>
            /// These ints are passed as contentType in preview requests. Renumbering a member
            /// changes what those requests ask for.
            /// </summary>
            Confirmation = 0,
            Request = 1,
            Rejection = 2,
            Reminder = 3,
            Cancellation = 4,
            Feedback = 5,
            Invoice = 6,
            Payment = 7,
            PaymentReminder = 8
        }

        /// <summary>
        /// Gibt anzeigename für NotificationType zurück.
        /// </summary>
        public static string GetNotificationDisplayName(int? type)
        {
            // Unlisted codes fall through to the default. For example, 12 gives "Typ 12", and null
            // gives "Typ " with a trailing space, because a null int? interpolates as an empty
            // string.
            return type switch
            {
                (int)Type.Confirmation => "Bestätigung",                    // 0
                (int)Type.Request => "Empfangsbestätigung",                // 1
                (int)Type.Rejection => "Ablehnung",                      // 2
                (int)Type.Reminder => "Erinnerung",                      // 3
                (int)Type.Cancellation => "Storno",                      // 4
                (int)Type.Feedback => "Feedback",                       // 5
                (int)Type.Invoice => "Rechnung",                        // 6
                (int)Type.Payment => "Zahlung",                          // 7
                (int)Type.PaymentReminder => "Zahlungserinnerung",         // 8
                _ => $"Typ {type}"
            };
        }

        /// <summary>
        /// Gibt das Icon für NotificationType zurück.
        /// </summary>
        public static string GetNotificationIcon(int? type)
        {
            // Null is handled before the switch and gets the same icon as Invoice and the default
            // branch.
            if (!type.HasValue)
                return "mdi-file-document";

            // An unknown code such as 42 also gets "mdi-file-document", so unknown types look the
            // same as invoices.
            return type.Value switch
            {
                (int)Type.Confirmation => "mdi-check",           // 0
                (int)Type.Request => "mdi-help",               // 1
                (int)Type.Rejection => "mdi-cancel",             // 2
                (int)Type.Reminder => "mdi-bell",               // 3
                (int)Type.Cancellation => "mdi-close",            // 4
                (int)Type.Feedback => "mdi-message-text",          // 5
                (int)Type.Invoice => "mdi-file-document",         // 6
                (int)Type.Payment => "mdi-cash",                // 7
                (int)Type.PaymentReminder => "mdi-cash-clock",       // 8
                _ => "mdi-file-document"
            };
        }
    }
}
