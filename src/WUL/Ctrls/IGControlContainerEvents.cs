/*
 * Declares an empty interface in the windowless controls namespace.
 */
namespace WUL.Ctrls
{
    public interface IGControlContainerEvents
    {
    }
}
