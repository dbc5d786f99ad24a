/*
 * Maps numeric permission levels 1 to 5 to German role labels for display.
 */
namespace ValreFen.Components.Helper;

public static class EmployeeRoles
{
    public static readonly Dictionary<int, string> Roles = new()
    {
        { 1, "Lesezugriff" },
        { 2, "Kellner" },
        { 3, "Oberkellner" },
        { 4, "Restaurantleiter" },
        { 5, "Administrator" }
    };

    public static string GetLabel(int? permission)
    {
        // A null permission or any key outside the table, such as 0 or 6, yields "Unbekannt".
        return permission.HasValue && Roles.TryGetValue(permission.Value, out var label)
            ? label
            : "Unbekannt";
    }
}
