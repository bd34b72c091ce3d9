// Stands in for Windows Workflow Foundation 3 (System.Workflow.Runtime), which can't be had here:
// only the members that this project calls. Everything runs on the calling thread.
namespace System.Workflow.Runtime
{
    using System;
    using System.Collections.Generic;
    using System.Workflow.Activities;
    using System.Workflow.ComponentModel;

    public class WorkflowRuntime
    {
        List<object> services = new List<object>();
        internal Dictionary<Guid, WorkflowInstance> instances = new Dictionary<Guid, WorkflowInstance>();

        public event EventHandler<WorkflowCompletedEventArgs> WorkflowCompleted;

        public void AddService(object service)
        {
            services.Add(service);
            ExternalDataExchangeService exchangeService = service as ExternalDataExchangeService;
            if (exchangeService != null)
            {
                exchangeService.runtime = this;
            }
        }

        public WorkflowInstance CreateWorkflow(Type workflowType)
        {
            // Only a StateMachineWorkflowActivity can be created here, and any other type fails
            // the cast; Windows Workflow Foundation accepts any root activity type, sequential
            // workflows included.
            WorkflowInstance instance = new WorkflowInstance(this, (StateMachineWorkflowActivity)Activator.CreateInstance(workflowType));
            instances.Add(instance.InstanceId, instance);
            return instance;
        }

        internal object GetService(Type serviceType)
        {
            foreach (object service in services)
            {
                if (serviceType.IsInstanceOfType(service))
                {
                    return service;
                }
            }
            return null;
        }

        internal void OnWorkflowCompleted(WorkflowInstance instance)
        {
            if (WorkflowCompleted != null)
            {
                WorkflowCompleted(this, new WorkflowCompletedEventArgs(instance));
            }
        }
    }

    public class WorkflowCompletedEventArgs : EventArgs
    {
        internal WorkflowCompletedEventArgs(WorkflowInstance instance)
        {
            WorkflowInstance = instance;
        }

        public WorkflowInstance WorkflowInstance { get; private set; }
    }

    // Runs one state machine: entering a state runs its StateInitializationActivity children,
    // and a delivered event runs the current state's EventDrivenActivity that waits for it.
    public sealed class WorkflowInstance
    {
        internal WorkflowRuntime runtime;
        internal string nextStateName;
        StateMachineWorkflowActivity workflow;
        StateActivity currentState;

        internal WorkflowInstance(WorkflowRuntime runtime, StateMachineWorkflowActivity workflow)
        {
            this.runtime = runtime;
            this.workflow = workflow;
            workflow.instance = this;
            InstanceId = Guid.NewGuid();
        }

        public Guid InstanceId { get; private set; }

        public void Start()
        {
            EnterState(workflow.InitialStateName);
        }

        internal void Deliver(Type interfaceType, string eventName)
        {
            foreach (Activity child in currentState.Activities)
            {
                EventDrivenActivity eventDriven = child as EventDrivenActivity;
                HandleExternalEventActivity handler = eventDriven == null ? null : eventDriven.Activities[0] as HandleExternalEventActivity;
                if (handler != null && handler.InterfaceType == interfaceType && handler.EventName == eventName)
                {
                    nextStateName = null;
                    eventDriven.Run();
                    EnterState(nextStateName);
                    return;
                }
            }
            throw new EventDeliveryFailedException(string.Format("Event \"{0}\" on interface type \"{1}\" for instance id \"{2}\" cannot be delivered in state \"{3}\".", eventName, interfaceType, InstanceId, currentState.Name));
        }

        void EnterState(string stateName)
        {
            while (stateName != null)
            {
                foreach (Activity child in workflow.Activities)
                {
                    if (child.Name == stateName)
                    {
                        currentState = (StateActivity)child;
                    }
                }
                if (stateName == workflow.CompletedStateName)
                {
                    runtime.OnWorkflowCompleted(this);
                    return;
                }
                nextStateName = null;
                foreach (Activity child in currentState.Activities)
                {
                    if (child is StateInitializationActivity)
                    {
                        child.Run();
                    }
                }
                stateName = nextStateName;
            }
        }
    }
}
