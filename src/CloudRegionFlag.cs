using System;

/// <summary>
/// List of the cloud region flags. Multiple flags can be combined.
/// </summary>
[Flags]
public enum CloudRegionFlag
{
    /// <summary>
    /// One bit per region. Combine with | and test with &amp;. Zero means no region.
    /// </summary>
    eu = 0x01,
    us = 0x02,
    asia = 0x04,
    jp = 0x08,
    au = 0x10,
    usw = 0x20,
    sa = 0x40,
    cae = 0x80,
    kr = 0x100,
    @in = 0x200
}
