using UnityEngine;

/// <summary>
/// Shows a serialized field as read-only; only the editor reads it.
/// </summary>
public class ReadOnlyAttribute : PropertyAttribute {
}
