/// <summary>
/// Null tests that also treat destroyed Unity objects as null, since those convert to false while
/// the C# reference remains.
/// </summary>
public static class ObjectUtil
{
    public static bool IsNull(object obj)
    {
        UnityEngine.Object unityObject = obj as UnityEngine.Object;
        return obj == null || (unityObject != null && !unityObject);
    }

    public static bool IsNotNull(object obj) => !IsNull(obj);
}
