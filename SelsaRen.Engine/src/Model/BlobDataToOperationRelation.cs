namespace SelsaRen.Engine
{
    /// <summary>Whether a row's blob data holds the state before or after its operation.</summary>
    public enum BlobDataToOperationRelation
    {
        BeforeOperation = 0,
        AfterOperation = 1
    }
}
