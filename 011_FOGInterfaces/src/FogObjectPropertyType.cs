namespace FOG.Interfaces
{
    /// <summary>
    /// Type of the fog object property.
    /// </summary>
    public enum FogObjectPropertyType : int
    {
        /// <summary>
        /// Unknown is zero. Domain and Field are separate from the primitive kinds.
        /// </summary>
        Unknown = 0,
        Boolean = 1,
        Short = 2,
        Integer = 3,
        Float = 4,
        Double = 5,
        Date = 6,
        String = 7,
        Domain = 8,
        Field = 9,
        // other spellings the callers use
        Bool = Boolean,
        BoolType = Boolean,
        TrueFalse = Boolean,
        True_or_False = Boolean,
        OnOff = Boolean,
        ecfBoolean = Boolean,
        YseNoType = Boolean,
        SmallInteger = Short,
        Int16 = Short,
        UShort = Short,
        Int = Integer,
        Int32 = Integer,
        ecfInt = Integer,
        Single = Float,
        ecfDouble = Double,
        DECIMAL = Double,
        Decimal = Double,
        RealValue = Double,
        Text = String,
        TEXT = String,
        ecfString = String,
        StringType = String,
        General = String,
        ID = String,
        DomainPrimitive = Domain,
        Lookup = Field,
        LOOKUP = Field,
        LookupTable = Field,
        IntegerLookup = Field,
        Enum = Field,
        ecfObject = Field,
        TableField = Field,
        Guid = Field,
        Table = Field,
        ParameterSet = Field,
        ReferencePrimitive = Field,
        Dataframe = Field,
        LookupList = Field,
        // spellings of the EPANET project type
        List = Domain,
        TextDialog = Domain,
        EnumStrings = Domain,
        LINK = Field,
        Object = Field,
        // name of the EPANET project type whose meaning the callers leave open: a member of its own
        Primitive = 10,
    }
}
