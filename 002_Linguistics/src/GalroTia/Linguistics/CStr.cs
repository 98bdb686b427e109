namespace GalroTia.Linguistics
{
    /// <summary>
    /// The engine's native string, reached only through pointers.
    /// </summary>
    public struct CStr
    {
    }
}
