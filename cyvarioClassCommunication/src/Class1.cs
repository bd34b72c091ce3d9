/*
 * Connects a hosted workflow runtime to its workflow instances through external data exchange.
 * CommunicationValve raises open, close and exit events, each addressed to one workflow instance
 * by its Guid. It also passes status text that a workflow sends through StatusValve on to host
 * subscribers. CommunicationManager keeps one valve in a static field, so all managers share it,
 * and RegisterCommunicationService attaches it to the runtime. A raise call made while no handler
 * is attached does nothing.
 */
using System;
using System.Workflow.Activities;
using System.Workflow.Runtime;


namespace cyvario.ClassCommunication
{
    /// <summary>
    /// Marked serializable because the runtime may serialize event arguments when it queues them
    /// for a workflow instance.
    /// </summary>
    [Serializable]
    public class ExternalValveEventArgs : ExternalDataEventArgs
    {
        public string Status
        {
            get{ return status;}
            set{status=value;}
        }
        string status=string.Empty;
        public ExternalValveEventArgs(Guid instanceID) : base(instanceID) { }
    }
    public class CommunicationValve : ICommunicationValve
    {
        public event EventHandler<ExternalValveEventArgs> EventValveStatus;
        public void StatusValve(Guid wfGuid, string status)
        {
            if (EventValveStatus != null)
            {
                ExternalValveEventArgs ehe = new ExternalValveEventArgs(wfGuid);
                ehe.Status = status;
                EventValveStatus(this, ehe);
            }
        }
        public event EventHandler<ExternalDataEventArgs> CloseValve;
        public event EventHandler<ExternalDataEventArgs> Exit;
        public event EventHandler<ExternalDataEventArgs> OpenValve;
        public void RaiseExit(Guid instanceId)
        {
            if (Exit != null)
            {
                ExternalDataEventArgs ehe = new ExternalDataEventArgs(instanceId);
                // Makes delivery wait until the target instance is idle, unlike the open and close
                // events, which are sent at once.
                ehe.WaitForIdle = true;
                Exit(null,ehe);
            }
        }
        public void RaiseOpen(Guid instanceId)
        {
            if (OpenValve != null)
            {
                ExternalDataEventArgs ehe = new ExternalDataEventArgs(instanceId);
                OpenValve(null, ehe);
            }
        }
        public void RaiseClose(Guid instanceId)
        {
            if (CloseValve != null)
            {
                ExternalDataEventArgs ehe = new ExternalDataEventArgs(instanceId);
                CloseValve(null, ehe);
            }
        }
    }
    public class CommunicationManager
    {
        public CommunicationValve Valve
        {
            get
            {
                return Comvalve;
            }
        }
        /// <summary>
        /// Static, so the first manager created builds the valve, and later managers reuse it
        /// whatever runtime they were given.
        /// </summary>
        static CommunicationValve Comvalve = null;
        WorkflowRuntime runtime = null;
        public CommunicationManager(WorkflowRuntime wfRuntime)
        {
            runtime = wfRuntime;
            if (Comvalve == null)
            {
                Comvalve = new CommunicationValve();
            }
        }
        public void RegisterCommunicationService()
        {
            ExternalDataExchangeService eds = new ExternalDataExchangeService();
            runtime.AddService(eds);
            eds.AddService(Comvalve);
        }
    }
}
