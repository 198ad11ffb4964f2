namespace FOG.Interfaces
{
	/// <summary>
	/// Direction of dependency between two groups; the explicit values 0 to 2 may be stored, so
	/// keep them fixed.
	/// </summary>
	public enum fogGroupAssociationType
	{
		gatIndependentGroups = 0,
		gatFromGroupDependsOnTo = 1,
		gatToGroupDependsOnFrom = 2,
		// other spellings the callers use
		OneToMany = gatToGroupDependsOnFrom,
		ParentType = gatFromGroupDependsOnTo,
		DependentType = gatToGroupDependsOnFrom,
		Dependence = gatToGroupDependsOnFrom,
		fgaOneToOne = OneToOne,
		// names whose meaning the callers leave open: members of their own
		OneToOne = 3,
		SingleObject = 4,
		TransientAssociated = 5,
		Composition = 6,
		multiple = 7,
		// spellings of the EPANET project type
		fogAssociationNodes = gatFromGroupDependsOnTo,
		ObjectParent = gatFromGroupDependsOnTo,
		EXTEND = gatFromGroupDependsOnTo,
		Merging = gatFromGroupDependsOnTo,
		fogAssociationDependent = gatToGroupDependsOnFrom,
		IsolateCascading = gatToGroupDependsOnFrom,
		// spellings of the HystemExtran project type
		FOG_GROUP_CONNECTED = gatFromGroupDependsOnTo,
		AssociationFromBaseGroup = gatFromGroupDependsOnTo,
		ParentForAssociated = gatFromGroupDependsOnTo,
		FOG_GROUP_CONTAINED = gatToGroupDependsOnFrom,
		AssociatedForParent = gatToGroupDependsOnFrom,
		FOG_1_O_N = OneToMany,
		Content = gatIndependentGroups,
		// spelling of the 2D flooding plug-in: many inlets refer to one manhole, as pipes do
		ManytoOne = gatToGroupDependsOnFrom,
	}
}
