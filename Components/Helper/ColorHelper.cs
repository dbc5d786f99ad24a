namespace ValreFen.Components.Helper
{
    public static class ColorHelper
    {
        /// <summary>
        /// Returns CSS class for reservation status/type color
        /// </summary>
        public static string GetStatusColor(string status)
        {
            // Null or blank input and any unknown status fall back to "is-not-started". Matching
            // ignores surrounding spaces and letter case.
            return (status ?? "").Trim().ToLowerInvariant() switch
            {
                "not_started" => "is-not-started",
                "arrived" => "is-arrived",
                "done" => "is-done",
                "late" => "is-late",
                "cancelled" => "is-cancelled",
                _ => "is-not-started"
            };
        }

        /// <summary>
        /// Returns CSS class for reservation status, checking type flags first
        /// </summary>
        public static string GetStatusColor(string status, bool? isOnlineReservation, bool? notificationSent, bool? isRequest)
        {
            // Order matters here. A request outranks the online check, and both outrank the plain
            // status. An online reservation stays unconfirmed until notificationSent is true, so
            // null counts as not sent.
            if (isRequest == true)
                return "is-request";

            if (isOnlineReservation == true && notificationSent != true)
                return "is-online-unconfirmed";

            return GetStatusColor(status);
        }
    }
}
