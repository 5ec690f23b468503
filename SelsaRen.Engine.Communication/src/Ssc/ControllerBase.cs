using System;
using System.ServiceModel;
using System.Threading;

namespace SelsaRen.Ssc.Communication
{
    /// <summary>
    /// Base of the WCF controllers: each call gets a fresh client from <see cref="GetClient"/>, is tried up to
    /// tryCounter times with sleepTime milliseconds between tries, and the client is closed afterwards.
    /// </summary>
    public abstract class ControllerBase<TClient, TInterface> where TClient : ICommunicationObject
    {
        private const int DEFAULT_TRY_COUNTER = 3;
        private const int DEFAULT_SLEEP_TIME = 1000;

        protected abstract TClient GetClient();

        protected T Execute<T>(Func<TClient, T> call, int tryCounter = DEFAULT_TRY_COUNTER, int sleepTime = DEFAULT_SLEEP_TIME)
        {
            for (int attempt = 1; ; attempt++)
            {
                TClient client = GetClient();
                try
                {
                    T result = call(client);
                    client.Close();
                    return result;
                }
                catch (Exception)
                {
                    try { client.Abort(); }
                    catch (Exception) { }
                    if (attempt >= tryCounter)
                        throw;
                    Thread.Sleep(sleepTime);
                }
            }
        }
    }
}
