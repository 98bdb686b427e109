namespace NsSemSDK
{
    /// <summary>
    /// C++ interfaces of the native engine, reached only through pointers; methods are called
    /// through the vtable, whose slots 0 and 1 are the virtual destructor.
    /// </summary>
    public struct IDestructible
    {
    }

    public struct ISpellCheck
    {
    }

    public struct ICandidateList
    {
    }
}
