/*
 * Declares a generic callback that receives a matching-arguments object.
 */
namespace SelsaRen.Log.Gui.Classes.FieldFilter
{
    public delegate void MatchingRequiredDelegate<T>(MatchingArgs<T> matchingArgs);
}
