/*
 * Calls the StatusValve method of the ICommunicationValve host service from a workflow, sending a
 * workflow id and a status text. The interface and method are fixed in the constructor, and the
 * overridden properties refuse any later change. wfGuid and status are dependency properties, so a
 * workflow can bind them to its own fields. Just before the call, OnMethodInvoking copies their
 * current values into the parameter bindings of the same names.
 */
namespace cyvario.customactivities
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Runtime.InteropServices;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.Runtime;
    using System.Workflow.Activities;
    using System.Workflow.Activities.Rules;
    using cyvario.ClassCommunication;

    [ToolboxItemAttribute(typeof(ActivityToolboxItem))] 
    public class StatusValve : CallExternalMethodActivity
    {
        /// <summary>
        /// The registered names "wfGuid" and "status" match the property names and the parameter
        /// binding keys that OnMethodInvoking uses.
        /// </summary>
        public static DependencyProperty wfGuidProperty = DependencyProperty.Register("wfGuid", typeof(System.Guid), typeof(cyvario.customactivities.StatusValve));
        public static DependencyProperty statusProperty = DependencyProperty.Register("status", typeof(System.String), typeof(cyvario.customactivities.StatusValve));

        public StatusValve()
        {
            // Both values are set on the base class because the overriding setters below always
            // throw.
            base.InterfaceType = typeof(ICommunicationValve);
            base.MethodName = "StatusValve";
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override System.Type InterfaceType
        {
            get
            {
                return base.InterfaceType;
            }
            set
            {
                // Throwing here, together with hiding the property from the designer grid and from
                // serialization, keeps this activity tied to StatusValve on ICommunicationValve.
                throw new InvalidOperationException("Cannot set InterfaceType on a derived CallExternalMethodActivity.");
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override System.String MethodName
        {
            get
            {
                return base.MethodName;
            }
            set
            {
                throw new InvalidOperationException("Cannot set MethodName on a derived CallExternalMethodActivity.");
            }
        }

        // Methods in the service interface will align with CallExternalMethodActivity-properties, let's get those connected
        protected override void OnMethodInvoking(EventArgs e)
        {
            // The keys must match the parameter names of ICommunicationValve.StatusValve, because
            // the base activity builds its bindings from that method.
            this.ParameterBindings["wfGuid"].Value = this.wfGuid;
            this.ParameterBindings["status"].Value = this.status;
        }

        /// <summary>
        /// Required makes workflow validation report an error if the property is neither set nor
        /// bound. WFValveControl binds it to its _wfGuid1 field.
        /// </summary>
        [ValidationOption(ValidationOption.Required)]
        public Guid wfGuid
        {
            get
            {
                return ((Guid)(base.GetValue(StatusValve.wfGuidProperty)));
            }
            set
            {
                base.SetValue(StatusValve.wfGuidProperty, value);
            }
        }

        [ValidationOption(ValidationOption.Required)]
        public string status
        {
            get
            {
                return ((string)(base.GetValue(StatusValve.statusProperty)));
            }
            set
            {
                base.SetValue(StatusValve.statusProperty, value);
            }
        }

    }
}
