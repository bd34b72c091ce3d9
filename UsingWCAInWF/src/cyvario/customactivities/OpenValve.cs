/*
 * Defines a workflow activity that waits for the OpenValve event of ICommunicationValve. The
 * constructor sets the interface type and event name that an EventDrivenActivity's first child
 * must carry to be run on delivery. Sender lives in the dependency-property table.
 */
namespace cyvario.customactivities
{
    using System.ComponentModel;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.Activities;
    using cyvario.ClassCommunication;

    [ToolboxItemAttribute(typeof(ActivityToolboxItem))]
    public class OpenValve : HandleExternalEventActivity
    {
        /// <summary>
        /// An object-typed property, so reading Sender before anything sets it gives null.
        /// </summary>
        public static DependencyProperty SenderProperty = DependencyProperty.Register("Sender", typeof(System.Object), typeof(cyvario.customactivities.OpenValve));

        public OpenValve()
        {
            base.InterfaceType = typeof(ICommunicationValve);
            base.EventName = "OpenValve";
        }

        public object Sender
        {
            get
            {
                return ((object)(base.GetValue(OpenValve.SenderProperty)));
            }
            set
            {
                base.SetValue(OpenValve.SenderProperty, value);
            }
        }
    }
}
