/*
 * Defines the workflow activity that waits for the Exit event of ICommunicationValve. Its
 * constructor sets the interface type and event name that delivery is matched against. Sender is
 * stored through the activity's dependency-property table.
 */
namespace cyvario.customactivities
{
    using System.ComponentModel;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.Activities;
    using cyvario.ClassCommunication;

    [ToolboxItemAttribute(typeof(ActivityToolboxItem))]
    public class Exit : HandleExternalEventActivity
    {
        /// <summary>
        /// Registered with type object, so a Sender that was never set reads back as null.
        /// </summary>
        public static DependencyProperty SenderProperty = DependencyProperty.Register("Sender", typeof(System.Object), typeof(cyvario.customactivities.Exit));

        public Exit()
        {
            base.InterfaceType = typeof(ICommunicationValve);
            base.EventName = "Exit";
        }

        public object Sender
        {
            get
            {
                return ((object)(base.GetValue(Exit.SenderProperty)));
            }
            set
            {
                base.SetValue(Exit.SenderProperty, value);
            }
        }
    }
}
