namespace FX971_SolderingStationApp
{
    /// <summary>
    /// The languages the program shows its window in.
    /// </summary>
    public enum ApplicationLocale
    {
        Japanese,
        English,
    }
}
