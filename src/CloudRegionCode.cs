/// <summary>
/// List of the availible cloud regions
/// </summary>
public enum CloudRegionCode
{
    eu  = 0,
    us  = 1,
    asia = 2,
    jp  = 3,
    au  = 5,
    usw = 6,
    sa  = 7,
    cae = 8,
    kr  = 9,
    @in = 10,

    /// <summary>
    /// Takes 4, the gap between jp and au, so every code stays unique.
    /// </summary>
    none = 4    // no availible cloud
}
