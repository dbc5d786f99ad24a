/*
 * Four plain enums; an unset field of each defaults to its first member, such as NotStarted or
 * List.
 */
namespace ValreFen.Components.Helper;

public enum GuestStatus
{
    NotStarted, Late, Arrived, Done
}

public enum ReservationType
{
    Reservation,
    WaitingList,
    Canceled
}

public enum TableRole
{
    Main,
    Alt
}

public enum ViewMode
{
    List,
    Plan,
    Both,
    Calendar
}
