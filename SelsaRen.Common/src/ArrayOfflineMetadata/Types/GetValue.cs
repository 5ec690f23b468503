/*
 * Callback type mapping one object value to another object value.
 */
namespace SelsaRen.Common.ArrayOfflineMetadata.Types
{
    public delegate object GetValue(object value);
}
