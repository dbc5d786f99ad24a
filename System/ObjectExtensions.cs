/*
 * Copy starts InternalCopy with a map keyed by reference. InternalCopy makes a shallow clone of
 * each object with MemberwiseClone and records the pair. It then swaps every non-primitive array
 * element and instance field, base types included, for its own copy. Strings, primitives and
 * delegates come back unchanged, and null gives null.
 */
using System.ArrayExtensions;
using System.Reflection;

namespace System;

/// <summary>
/// Tiefe Kopie beliebiger Objekte (Modelle, Listen) über Reflection: jedes Objekt wird einmal
/// kopiert, gemeinsame und zyklische Verweise bleiben in der Kopie erhalten.
/// </summary>
public static class ObjectExtensions
{
    private static readonly MethodInfo CloneMethod =
        typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance)!;

    /// <summary>Strings und primitive Werte werden nicht kopiert, sondern übernommen.</summary>
    public static bool IsPrimitive(this Type type) => type == typeof(string) || (type.IsValueType && type.IsPrimitive);

    public static T Copy<T>(this T original) => (T)InternalCopy(original, new Dictionary<object, object>(ReferenceEqualityComparer.Instance))!;

    private static object? InternalCopy(object? original, Dictionary<object, object> visited)
    {
        if (original == null) return null;
        var type = original.GetType();
        if (type.IsPrimitive() || typeof(Delegate).IsAssignableFrom(type)) return original;
        // The map compares by reference, so distinct objects that are Equal, like two ResTable
        // values with the same fields, still get separate clones.
        if (visited.TryGetValue(original, out var done)) return done;

        var clone = CloneMethod.Invoke(original, null)!;
        // The pair is recorded before the members are walked, so a cycle back to this object
        // resolves to the clone instead of recursing without end.
        visited.Add(original, clone);

        if (clone is Array array && array.Length > 0 && !type.GetElementType()!.IsPrimitive())
        {
            var walk = new ArrayTraverse(array);
            do array.SetValue(InternalCopy(array.GetValue(walk.Position), visited), walk.Position);
            while (walk.Step());
        }

        for (var t = type; t != null; t = t.BaseType)
        {
            foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.FieldType.IsPrimitive())
                    field.SetValue(clone, InternalCopy(field.GetValue(original), visited));
            }
        }
        return clone;
    }
}
