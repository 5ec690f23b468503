// Stand-in for the server-side components library (SelsaRen.Ssc.Common): the product codes an agent is installed for.
namespace SelsaRen.Ssc.Common
{
    public enum ProductCode
    {
        DmlModifiedAfter
    }
}
