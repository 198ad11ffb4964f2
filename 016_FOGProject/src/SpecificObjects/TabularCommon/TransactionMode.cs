/*
 * Lists the ways a transaction can end: a commit, a commit with undo or redo, or a rollback.
 */
namespace FOG.Project.SpecificObjects.TabularCommon {
    public enum TransactionMode
    {
        Commit,
        CommitUndo,
        CommitRedo,
        Rollback
    }
}
