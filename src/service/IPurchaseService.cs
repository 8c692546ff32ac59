namespace calrabex.service
{
    /// <summary>
    /// In-app purchase of the subscription.
    /// </summary>
    public interface IPurchaseService
    {
        void Init();
    }
}
