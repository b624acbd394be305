using System;
using UnityEngine;

/// <summary>
/// Property attribute that carries a Type for whatever draws the marked field.
/// </summary>
public class ConstPopupAttribute : PropertyAttribute
{
    public ConstPopupAttribute(Type type) => Type = type;

    public Type Type { get; private set; }
}
