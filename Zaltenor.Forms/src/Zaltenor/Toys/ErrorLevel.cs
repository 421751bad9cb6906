namespace Zaltenor.Toys
{
    /// <summary>
    /// How serious a traced exception is.
    /// </summary>
    public enum ErrorLevel
    {
        Warning,
        Error
    }
}
