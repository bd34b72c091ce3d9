// Stands in for Windows Workflow Foundation 3 (System.Workflow.Activities), which can't be had here:
// only the members that this project calls.
namespace System.Workflow.Activities
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Workflow.ComponentModel;
    using System.Workflow.Runtime;

    [AttributeUsage(AttributeTargets.Interface)]
    public sealed class ExternalDataExchangeAttribute : Attribute
    {
    }

    public class ExternalDataEventArgs : EventArgs
    {
        public ExternalDataEventArgs(Guid instanceId)
        {
            InstanceId = instanceId;
        }

        public Guid InstanceId { get; private set; }

        /// <summary>
        /// Stored but never read by this stub; in Windows Workflow Foundation it affects when the
        /// event is delivered to the instance.
        /// </summary>
        public bool WaitForIdle { get; set; }
    }

    public class EventDeliveryFailedException : Exception
    {
        public EventDeliveryFailedException(string message) : base(message)
        {
        }
    }

    // Hands each event of a service's [ExternalDataExchange] interfaces to the workflow instance that it names.
    public class ExternalDataExchangeService
    {
        internal WorkflowRuntime runtime;

        public void AddService(object service)
        {
            runtime.AddService(service);
            foreach (Type interfaceType in service.GetType().GetInterfaces())
            {
                if (!interfaceType.IsDefined(typeof(ExternalDataExchangeAttribute), false))
                {
                    continue;
                }
                foreach (EventInfo eventInfo in interfaceType.GetEvents())
                {
                    eventInfo.AddEventHandler(service, new EventHandler<ExternalDataEventArgs>(delegate(object sender, ExternalDataEventArgs e)
                    {
                        Deliver(interfaceType, eventInfo.Name, e);
                    }));
                }
            }
        }

        void Deliver(Type interfaceType, string eventName, ExternalDataEventArgs e)
        {
            WorkflowInstance instance;
            // An id with no instance is dropped silently here, whereas Windows Workflow Foundation
            // throws EventDeliveryFailedException for it.
            if (runtime.instances.TryGetValue(e.InstanceId, out instance))
            {
                instance.Deliver(interfaceType, eventName);
            }
        }
    }

    public class StateActivity : CompositeActivity
    {
    }

    public class StateMachineWorkflowActivity : StateActivity
    {
        public string InitialStateName { get; set; }

        public string CompletedStateName { get; set; }

        public object DynamicUpdateCondition { get; set; }
    }

    public sealed class StateInitializationActivity : CompositeActivity
    {
    }

    public sealed class EventDrivenActivity : CompositeActivity
    {
    }

    public sealed class CodeActivity : Activity
    {
        public event EventHandler ExecuteCode;

        internal override void Run()
        {
            if (ExecuteCode != null)
            {
                ExecuteCode(this, EventArgs.Empty);
            }
        }
    }

    public sealed class SetStateActivity : Activity
    {
        public string TargetStateName { get; set; }

        internal override void Run()
        {
            Instance.nextStateName = TargetStateName;
        }
    }

    // Waits for the event EventName of InterfaceType; the state machine matches it as the first child of an EventDrivenActivity.
    public class HandleExternalEventActivity : Activity
    {
        /// <summary>
        /// This stub has only the interface and event name; the library activity also has
        /// ParameterBindings, Roles and an Invoked event, none of which exist or are raised here.
        /// </summary>
        public Type InterfaceType { get; set; }

        public string EventName { get; set; }
    }

    public class CallExternalMethodActivity : Activity
    {
        Type interfaceType;
        string methodName;
        Dictionary<string, WorkflowParameterBinding> parameterBindings = new Dictionary<string, WorkflowParameterBinding>();

        public virtual Type InterfaceType
        {
            get
            {
                return interfaceType;
            }
            set
            {
                interfaceType = value;
            }
        }

        public virtual string MethodName
        {
            get
            {
                return methodName;
            }
            set
            {
                methodName = value;
            }
        }

        public Dictionary<string, WorkflowParameterBinding> ParameterBindings
        {
            get
            {
                return parameterBindings;
            }
        }

        protected virtual void OnMethodInvoking(EventArgs e)
        {
        }

        // Calls MethodName on the runtime's service of InterfaceType, with the arguments bound by parameter name.
        internal override void Run()
        {
            MethodInfo method = InterfaceType.GetMethod(MethodName);
            ParameterInfo[] parameters = method.GetParameters();
            foreach (ParameterInfo parameter in parameters)
            {
                if (!parameterBindings.ContainsKey(parameter.Name))
                {
                    parameterBindings.Add(parameter.Name, new WorkflowParameterBinding());
                }
            }
            OnMethodInvoking(EventArgs.Empty);
            object[] arguments = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                arguments[i] = parameterBindings[parameters[i].Name].Value;
            }
            method.Invoke(Instance.runtime.GetService(InterfaceType), arguments);
        }
    }
}

namespace System.Workflow.Activities.Rules
{
    // Placeholder: the project only names this namespace in a using directive.
    internal static class Placeholder
    {
    }
}
