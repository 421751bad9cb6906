namespace EMailLibrary.License
{
    /// <summary>
    /// The library's licence check. No licence or key ships with this code, so it answers false;
    /// nothing in the program sets <see cref="licensed"/>: only test code does, through InternalsVisibleTo.
    /// </summary>
    internal static class LicenseManager
    {
        internal static bool licensed;

        internal static bool VerifyLicense()
        {
            return licensed;
        }
    }
}
