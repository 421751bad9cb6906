namespace EMailLibrary.PST.Messaging.Structs
{
    /// <summary>
    /// N bit of a NAMEID ([MS-PST] 2.4.7.1): the name is a numeric LID or a string.
    /// </summary>
    internal enum NamedPropertIdentifierType
    {
        Numerical = 0,
        String = 1
    }
}
