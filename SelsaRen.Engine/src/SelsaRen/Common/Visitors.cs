namespace SelsaRen.Common
{
    /// <summary>Something that accepts a visitor of type TVisitor.</summary>
    public interface IVisitable<TVisitor, TResult>
    {
        TResult Accept(TVisitor visitor);
    }

    /// <summary>Visits objects of type TVisited.</summary>
    public interface IVisitor<TVisited, TResult>
    {
        TResult Visit(TVisited visited);
    }
}
