// Replacement of MvvmCross's Android platform (recycler item templates), written from Seldetro's callers.
namespace MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates
{
    /// <summary>
    /// Picks a view type per item and the layout of each view type.
    /// </summary>
    public interface IMvxTemplateSelector
    {
        int ItemTemplateId { get; set; }

        int GetItemViewType(object forItemObject);

        int GetItemLayoutId(int fromViewType);
    }

    /// <summary>
    /// Every item uses the one template.
    /// </summary>
    public class MvxDefaultTemplateSelector : IMvxTemplateSelector
    {
        public MvxDefaultTemplateSelector(int itemTemplateId = 0)
        {
            ItemTemplateId = itemTemplateId;
        }

        public int ItemTemplateId { get; set; }

        public int GetItemViewType(object forItemObject) => ItemTemplateId;

        public int GetItemLayoutId(int fromViewType) => ItemTemplateId;
    }
}
