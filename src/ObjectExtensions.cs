public static class ObjectExtensions
{
    // True for null and for a destroyed object.
    public static bool IsNull(this UnityEngine.Object obj)
    {
        return !obj;
    }
}
