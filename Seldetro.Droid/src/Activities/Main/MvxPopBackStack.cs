namespace Seldetro.Droid.Activities.Main
{
    /// <summary>
    /// How far the main activity pops its back stack when a fragment is shown: CurrentGroup pops
    /// the fragments of the current group.
    /// </summary>
    public enum MvxPopBackStack
    {
        CurrentGroup
    }
}
