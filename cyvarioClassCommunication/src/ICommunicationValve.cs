/*
 * Contract the workflow runtime binds to: workflows call StatusValve, and events raised by the
 * host carry a workflow instance Guid.
 */
using System;
using System.Workflow.Activities;

namespace cyvario.ClassCommunication
{
    [ExternalDataExchange]
    public interface ICommunicationValve
    {
        void StatusValve(Guid wfGuid, string status);
        event EventHandler<ExternalDataEventArgs> CloseValve;
        event EventHandler<ExternalDataEventArgs> Exit;
        event EventHandler<ExternalDataEventArgs> OpenValve;
    }
}
