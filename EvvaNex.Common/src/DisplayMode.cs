/*
 * Three modes, Add, Edit and View, with explicit values zero to two.
 */
namespace EvvaNex.Common
{
    public enum DisplayMode
    {
        Add = 0,
        Edit = 1,
        View = 2
    }
}
