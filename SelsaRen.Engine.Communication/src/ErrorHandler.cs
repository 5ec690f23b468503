/*
 * Once added to a service host as a behavior, registers itself as the error handler on every
 * channel dispatcher. It then logs errors, reports them through OnExceptionOccurred, and turns any
 * non-fault exception into a plain fault that carries only the exception message.
 */
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Configuration;
using System.Security.Cryptography.X509Certificates;

using SelsaRen.Common.Logging;

namespace SelsaRen.Engine.Communication
{
    public class ErrorHandler : IErrorHandler, IServiceBehavior
    {
        public event Action<Exception> OnExceptionOccurred;

        #region [Service Behavior]
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            // Dispatchers that are not ChannelDispatcher have no ErrorHandlers list and are
            // skipped.
            foreach (ChannelDispatcherBase channelDispatcherBase in serviceHostBase.ChannelDispatchers)
            {
                ChannelDispatcher channelDispatcher = channelDispatcherBase as ChannelDispatcher;
                if (channelDispatcher != null)
                    channelDispatcher.ErrorHandlers.Add(this);
            }
        }

        public bool HandleError(Exception exception)
        {
            // Logging happens only when there is a subscriber; returning true tells WCF the error
            // is handled, so the session is not aborted.
            if (OnExceptionOccurred != null)
            {
                Logger.Exception(exception);
                OnExceptionOccurred(exception);
            }
            return true;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            // An existing FaultException already forms a proper fault, so the fault WCF built for
            // it is kept.
            if (error is FaultException)
                return;

            FaultException fe = new FaultException(error.Message);
            MessageFault mf = fe.CreateMessageFault();
            fault = Message.CreateMessage(version, mf, null);
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }
        #endregion
    }
}
