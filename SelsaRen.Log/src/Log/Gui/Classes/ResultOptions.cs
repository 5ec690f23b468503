/*
 * Ways search results can be presented, each with a fixed explicit value.
 */
namespace SelsaRen.Log.Gui.Classes
{
    public enum ResultOptions
    {
        Grid = 0,
        Export = 1,
        BeforeAfter = 2,
        UndoRedo = 3
    }
}
