public static class ObjectExtensions
{
    /// <summary>
    /// True for null and for a destroyed object.
    /// </summary>
    public static bool IsNull(this UnityEngine.Object obj)
    {
        return obj == null;
    }
}
