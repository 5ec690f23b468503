/*
 * Output choices, each given an explicit value from 0 to 2.
 */
namespace SelsaRen.Recover.Classes
{
    public enum OutputType : int
    {
        CreateScript = 0,
        RecoverToDatabase = 1,
        UndoOrRedo = 2
    }
}
