/*
 * Holds the error text for mismatched logging levels and the product ids that GetActivationManager
 * switches on to pick an activation manager.
 */
namespace SelsaRen.Engine.Agent
{
    public class Constants
    {
        public const string CommonAndEngineLogLevelsAreNotIdenticalError = "Internal error (30): Please contact support department at support@vendor.example";

        public const long LOG_PRODUCT_ID = 1832362016L;
        public const long EVISIE_LOG_PRODUCT_ID = 501832362016L;
        public const long RECOVER_PRODUCT_ID = 3001006812016L;
    }
}
