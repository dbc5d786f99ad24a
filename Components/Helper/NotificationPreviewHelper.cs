/*
 * Fetches rendered email and SMS previews of placeholder messages from the server, using either
 * the admin client or the reservations client. Both methods send the same two requests one after
 * another: first HTML, then plain text. They return the two results as a tuple and never throw to
 * the caller.
 */
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Helper;

public static class NotificationPreviewHelper
{
    /// <summary>
    /// Holt E-Mail- und SMS-Vorschau über die Admin-API (Make Preview).
    /// Verhält sich wie GetPreviewTexts, verwendet aber /api/admin/text/preview statt /api/reservations/text/preview.
    /// </summary>
    public static async Task<(string emailPreview, string smsPreview)> GetAdminPreviewTexts(
        AdminApi api,
        int languageId,
        string emailMessageWithPlaceholders,
        string smsMessageWithPlaceholders,
        int? reservationId = null)
    {
        // Both start empty, so a null response leaves an empty preview rather than null.
        string emailPreview = "";
        string smsPreview = "";

        try
        {
            // HTML-Vorschau: contentType = 0
            var htmlReq = new ReqAdminTextPreview(
                idReservation: reservationId,
                contentType: (int)NotificationTypeHelper.Type.Confirmation,
                idLanguage: languageId,
                message: emailMessageWithPlaceholders,
                isHtml: true
            );
            // The SMS request is built and sent only after this call has completed, so the two
            // calls never overlap.
            var htmlPreview = await api.GetAdminTextPreviewAsync(htmlReq);
            // The optional reservationId is forwarded unchanged. With null, the server renders
            // without a specific reservation.
            emailPreview = htmlPreview?.Message ?? "";

            // SMS-Vorschau: contentType = 1
            var textReq = new ReqAdminTextPreview(
                idReservation: reservationId,
                contentType: (int)NotificationTypeHelper.Type.Request,
                idLanguage: languageId,
                message: smsMessageWithPlaceholders,
                isHtml: false
            );
            var textPreview = await api.GetAdminTextPreviewAsync(textReq);
            smsPreview = textPreview?.Message ?? "";
        }
        catch (Exception ex)
        {
            // Either call failing overwrites both outputs with the same error text. An email
            // preview that was already fetched is therefore discarded, and the exception is
            // swallowed, not rethrown.
            emailPreview = smsPreview = $"Fehler beim Vorschau-Call: {ex.Message}";
        }

        // Tuple element names match the declared return names, so callers can deconstruct by name.
        return (emailPreview, smsPreview);
    }

    /// <summary>
    /// Holt E-Mail- und SMS-Vorschau über die API.
    /// </summary>
    /// <param name="api">API-Instanz</param>
    /// <param name="languageId">Sprach-ID</param>
    /// <param name="emailMessageWithPlaceholders">Nachricht mit Platzhaltern für E-Mail</param>
    /// <param name="smsMessageWithPlaceholders">Nachricht mit Platzhaltern für SMS</param>
    /// <param name="reservationId">Reservierungs-ID (optional)</param>
    /// <returns>Tuple mit E-Mail- und SMS-Vorschau</returns>
    public static async Task<(string emailPreview, string smsPreview)> GetPreviewTexts(
        ReservationsApi api,
        int languageId,
        string emailMessageWithPlaceholders,
        string smsMessageWithPlaceholders,
        int? reservationId = null)
    {
        // Same flow as GetAdminPreviewTexts, but with ReservationsApi and ReqTextPreview instead
        // of the admin request type.
        string emailPreview = "";
        string smsPreview = "";

        try
        {
            // HTML-Vorschau: contentType = 0
            var htmlReq = new ReqTextPreview(
                idReservation: reservationId,
                contentType: (int)NotificationTypeHelper.Type.Confirmation,
                idLanguage: languageId,
                message: emailMessageWithPlaceholders,
                isHtml: true
            );
            // Null-conditional access covers a null response body. It does not cover a null api,
            // which throws here and lands in the catch.
            var htmlPreview = await api.GetTextPreviewAsync(htmlReq);
            emailPreview = htmlPreview?.Message ?? "";

            // SMS-Vorschau: contentType = 1
            var textReq = new ReqTextPreview(
                idReservation: reservationId,
                contentType: (int)NotificationTypeHelper.Type.Request,
                idLanguage: languageId,
                message: smsMessageWithPlaceholders,
                isHtml: false
            );
            var textPreview = await api.GetTextPreviewAsync(textReq);
            smsPreview = textPreview?.Message ?? "";
        }
        catch (Exception ex)
        {
            // As in the admin variant, any failure replaces both previews with one message.
            // Callers cannot tell which of the two calls failed.
            emailPreview = smsPreview = $"Fehler beim Vorschau-Call: {ex.Message}";
        }

        // Returns the previews, or the shared error text after any exception.
        return (emailPreview, smsPreview);
    }
}
