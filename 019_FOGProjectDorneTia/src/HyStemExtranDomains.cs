/*
 * Declares the coded domain values for materials, manholes, terrain slopes, orifices, weirs,
 * sewers, pipe structures, pumps and outlets. All but HeManholeType and HeTerrainSlopeClass use
 * short as their underlying type, matching the short casts used when these codes are compared.
 */
namespace FOG.Project.DorneTia
{
    public enum HeMaterialType : short
    {
        /// <summary>
        /// Codes run contiguously from 0 to 33.
        /// </summary>
        AZ  = 0, 
        B   = 1,
        BS  = 2,
        CNS = 3,
        EIS = 4, 
        FZ  = 5,
        GFK = 6,
        GG  = 7,
        GGG = 8,
        KST = 9,
        MA  = 10,
        OB  = 11,
        P   = 12,
        PC  = 13, 
        PCC = 14,
        PE  = 15,
        PEHD = 16,
        PH  = 17,
        PHB = 18, 
        PP  = 19,
        PVC = 20,
        PVCU = 21,  
        SFB = 22,
        SPB = 23,
        SB  = 24,
        ST  = 25,
        STZ = 26,
        SZB = 27,
        W   = 28,
        ZG  = 29,
        MIX = 30,
        BOD = 31,
        RAS = 32,
        PFL = 33
    }

    /// <summary>
    /// The manhole type.
    /// </summary>
    public enum HeManholeType
    { 
        NormalManhole = 0,
        Basin = 1,
        Outlet = 2,
        OutletAndBasin = 3,
        OneWayOutlet = 4,
        OneWayOutletAndBasin = 5
    }

    /// <summary>
    /// Terrain slope class
    /// </summary>    
    public enum HeTerrainSlopeClass
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 is not a named member.
        /// </summary>
        Below1 = 1, 
        OneToFour = 2,
        FourToTen = 3,
        tenToFourteen = 4,
        AboveFourteen = 5
    }

    /// <summary>
    /// Orifice types.
    /// </summary>    
    public enum HeOrificeType : short
    {
        Unknown = 0,        
        Side = 1,
        Bottom = 2
    }

    /// <summary>
    /// Weir types.
    /// </summary>    
    public enum HeWeirType : short
    {
        Unknown = 0,
        Crossweir = 1,
        CrossWeirWithTideGate  = 2,
        SideWeir = 3,
        SideWeirWithTideGate = 4
    }

    /// <summary>
    /// Sewer types
    /// </summary>
    public enum HeSewerType : short
    {
        Unknown = 0,
        Combined = 1, 
        Storm = 2,
        Sanitary = 3,
        /// <summary>
        /// Alias of Storm: both names carry 2, so a stored 2 cannot be mapped back to one name.
        /// </summary>
        StormWater = Storm
    }

    /// <summary>
    /// Slope class
    /// </summary>
    public enum HeSlopeClass : short
    {
        First = 1,
        Second = 2,
        Third = 3,
        Fourth = 4,
        Fifth = 5
    }

    public enum HePipeStructureType : short
    {
        None = 0,
        Pipe = 1,
        Orifice = 2,
        Pump = 3,
        Valve = 4,
        Weir = 5,
        /// <summary>
        /// Values 6 and 7 are unused; Throttle is 8.
        /// </summary>
        Throttle = 8
    }

    public enum HePumpType : short
    {
        /// <summary>
        /// No member has the value 0, so a pump type of 0 is neither Online nor OnlineWithRefLine.
        /// </summary>
        Offline = 1,
        Online = 2,        
        OnlineWithRefLine = 3
    }

    public enum HeOutletType : short
    {
        NoWaterlevel = 0,        
        ConstantWaterLevel = 1
    }
}
