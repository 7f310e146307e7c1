/*
 * An empty interface that adds no members to IGControlContainer.
 */
namespace WUL.Ctrls
{
    public interface IGScrollableContainer : IGControlContainer
    {
    }
}
