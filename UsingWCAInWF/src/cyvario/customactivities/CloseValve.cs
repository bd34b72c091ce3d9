/*
 * Defines a workflow activity that waits for the CloseValve event of ICommunicationValve. The
 * constructor fixes the interface type and event name that the state machine compares when an
 * event is delivered. Sender keeps its value in the activity's dependency-property table.
 */
namespace cyvario.customactivities
{
    using System.ComponentModel;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.Activities;
    using cyvario.ClassCommunication;

    [ToolboxItemAttribute(typeof(ActivityToolboxItem))]
    public class CloseValve : HandleExternalEventActivity
    {
        /// <summary>
        /// Sender is typed as object, so an unset Sender reads as null, the registered default.
        /// </summary>
        public static DependencyProperty SenderProperty = DependencyProperty.Register("Sender", typeof(System.Object), typeof(cyvario.customactivities.CloseValve));

        public CloseValve()
        {
            base.InterfaceType = typeof(ICommunicationValve);
            base.EventName = "CloseValve";
        }

        public object Sender
        {
            get
            {
                return ((object)(base.GetValue(CloseValve.SenderProperty)));
            }
            set
            {
                base.SetValue(CloseValve.SenderProperty, value);
            }
        }
    }
}
