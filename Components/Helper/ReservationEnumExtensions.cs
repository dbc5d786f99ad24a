/*
 * Converts between enum members and the lowercase snake_case strings the API uses, in both
 * directions. Parsing trims and lowercases the input, and null, empty or unknown input falls back
 * to a default member: NotStarted, Reservation, Main or Both. Some mappings are lossy: parsing
 * "cancelled" as a guest status gives Done, which writes back as "done". The spellings "cancelled"
 * and "alternative" are accepted but never written back.
 */
using System;

namespace ValreFen.Components.Helper;

/// <summary>
/// The Is* helpers all parse first and then compare, so their results include the parser's
/// defaults.
/// </summary>
public static class ReservationEnumExtensions
{
    /// <summary>Konvertiert GuestStatus in API-String (snake_case).</summary>
    public static string ToApiString(this GuestStatus status) => status switch
    {
        GuestStatus.NotStarted => "not_started",
        GuestStatus.Late       => "late",
        GuestStatus.Arrived    => "arrived",
        GuestStatus.Done       => "done",
        _                      => "not_started"
    };

    /// <summary>Konvertiert API-String in GuestStatus.</summary>
    public static GuestStatus ToGuestStatus(this string? status) => status?.Trim().ToLowerInvariant() switch
    {
        "not_started" => GuestStatus.NotStarted,
        "late"        => GuestStatus.Late,
        "arrived"     => GuestStatus.Arrived,
        "done"        => GuestStatus.Done,
        "cancelled"   => GuestStatus.Done,  // fallback
        _             => GuestStatus.NotStarted
    };

    /// <summary>Prüft, ob String dem GuestStatus entspricht.</summary>
    public static bool IsGuestStatus(this string? status, GuestStatus expected)
    {
        // A null or unrecognized status parses to NotStarted, so IsGuestStatus(null,
        // GuestStatus.NotStarted) returns true.
        return status.ToGuestStatus() == expected;
    }

    /// <summary>Prüft Convenience-Methode für NotStarted oder Late.</summary>
    public static bool IsNotStartedOrLate(this string? status)
    {
        // This returns true for null, empty or unknown strings, because they default to
        // NotStarted.
        var gs = status.ToGuestStatus();
        return gs == GuestStatus.NotStarted || gs == GuestStatus.Late;
    }

    /// <summary>Konvertiert ReservationType in API-String (snake_case).</summary>
    public static string ToApiString(this ReservationType type) => type switch
    {
        ReservationType.Reservation => "reservation",
        ReservationType.WaitingList => "waiting_list",
        ReservationType.Canceled    => "canceled",
        _                           => "reservation"
    };

    /// <summary>Konvertiert API-String in ReservationType.</summary>
    public static ReservationType ToReservationType(this string? type) => type?.Trim().ToLowerInvariant() switch
    {
        "reservation" => ReservationType.Reservation,
        "waiting_list" => ReservationType.WaitingList,
        "canceled"    => ReservationType.Canceled,
        "cancelled"   => ReservationType.Canceled,
        _ => ReservationType.Reservation
    };

    /// <summary>Prüft, ob String dem ReservationType entspricht.</summary>
    public static bool IsReservationType(this string? type, ReservationType expected)
    {
        // Null or an unknown string counts as Reservation here. For example,
        // IsReservationType("foo", ReservationType.Reservation) is true.
        return type.ToReservationType() == expected;
    }

    /// <summary>Prüft Convenience-Methode für WaitingList.</summary>
    public static bool IsWaitingList(this string? type)
    {
        // Matches "waiting_list" in any casing and with surrounding spaces, and no other spelling.
        return type.ToReservationType() == ReservationType.WaitingList;
    }

    /// <summary>Prüft Convenience-Methode für Canceled.</summary>
    public static bool IsCanceled(this string? type)
    {
        // Both "canceled" and "cancelled" return true here, since both parse to Canceled.
        return type.ToReservationType() == ReservationType.Canceled;
    }

    /// <summary>Konvertiert TableRole in API-String (snake_case).</summary>
    public static string ToApiString(this TableRole role) => role switch
    {
        TableRole.Main => "main",
        TableRole.Alt  => "alt",
        _              => "main"
    };

    /// <summary>Konvertiert API-String in TableRole.</summary>
    public static TableRole ToTableRole(this string? role) => role?.Trim().ToLowerInvariant() switch
    {
        "main"        => TableRole.Main,
        "alt"         => TableRole.Alt,
        "alternative" => TableRole.Alt,  // Alias
        _             => TableRole.Main
    };

    /// <summary>Prüft, ob String der TableRole entspricht.</summary>
    public static bool IsTableRole(this string? role, TableRole expected)
    {
        // Null or unknown roles parse to Main, and "alternative" parses to Alt, which ToApiString
        // writes back as "alt".
        return role.ToTableRole() == expected;
    }

    /// <summary>Konvertiert ViewMode in API-String (snake_case).</summary>
    public static string ToApiString(this ViewMode mode) => mode switch
    {
        ViewMode.List      => "list",
        ViewMode.Plan      => "plan",
        ViewMode.Both      => "both",
        ViewMode.Calendar  => "calendar",
        _                  => "both"
    };

    /// <summary>Konvertiert API-String in ViewMode.</summary>
    public static ViewMode ToViewMode(this string? mode) => mode?.Trim().ToLowerInvariant() switch
    {
        "list"     => ViewMode.List,
        "plan"     => ViewMode.Plan,
        "both"     => ViewMode.Both,
        "calendar" => ViewMode.Calendar,
        _          => ViewMode.Both
    };
}
