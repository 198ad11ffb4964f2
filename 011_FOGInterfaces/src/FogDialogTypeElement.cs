/*
 * Kinds of dialog element, numbered 0 to 5 in declaration order. Unknown is 0 and so is the
 * default value; the later names are aliases of these six.
 */
namespace FOG.Interfaces
{
	public enum fogDialogTypeElement
	{
		fogDialogTypeElementUnknown,
		fogDialogTypeElementField,
		fogDialogTypeElementColumn,
		fogDialogTypeElementCategory,
		fogDialogTypeElementSubCategory,
		fogDialogTypeElementTable,
		// other spellings the callers use
		fogDialogTypeField = fogDialogTypeElementField,
		fogDialogTypeColumn = fogDialogTypeElementColumn,
		FOGDialogCategory = fogDialogTypeElementCategory,
		FOGDialogSubCategory = fogDialogTypeElementSubCategory,
		FOGDialogTable = fogDialogTypeElementTable,
	}
}
