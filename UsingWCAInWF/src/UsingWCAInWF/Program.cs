/*
 * Runs one WFValveControl workflow from the console. After the communication service is registered
 * and the handlers are attached, it starts the instance and turns each typed line into an open,
 * close or exit event for that instance's id. Any other line prints the command list. The loop
 * ends when the completion handler sets the flag or input runs out.
 */
namespace UsingWCAInWF
{
    using System;
    using System.Workflow.Activities;
    using System.Workflow.Runtime;
    using cyvario.ClassCommunication;

    // Console host: runs WFValveControl and raises its events from typed commands.
    public class Program
    {
        /// <summary>
        /// The completion handler writes this flag and the loop condition reads it. With a runtime
        /// that raises completion on the calling thread, the line that completes the workflow is
        /// the last one read.
        /// </summary>
        static bool completed = false;

        public static void Main(string[] args)
        {
            WorkflowRuntime runtime = new WorkflowRuntime();
            CommunicationManager manager = new CommunicationManager(runtime);
            manager.RegisterCommunicationService();
            // Both handlers are attached before Start, so the status reported on entering the
            // first state is already printed.
            manager.Valve.EventValveStatus += new EventHandler<ExternalValveEventArgs>(PrintStatus);
            runtime.WorkflowCompleted += new EventHandler<WorkflowCompletedEventArgs>(PrintCompleted);
            WorkflowInstance instance = runtime.CreateWorkflow(typeof(WFValveControl));
            instance.Start();
            string line;
            while (!completed && (line = Console.ReadLine()) != null)
            {
                try
                {
                    switch (line)
                    {
                        case "open":
                            manager.Valve.RaiseOpen(instance.InstanceId);
                            break;
                        case "close":
                            manager.Valve.RaiseClose(instance.InstanceId);
                            break;
                        case "exit":
                            manager.Valve.RaiseExit(instance.InstanceId);
                            break;
                        default:
                            Console.WriteLine("Commands: open, close, exit");
                            break;
                    }
                }
                catch (EventDeliveryFailedException ex)
                {
                    // A command the current state does not take is refused and the workflow stays
                    // in its state, so the error is printed and reading goes on.
                    Console.WriteLine(ex.Message);
                }
            }
        }

        static void PrintStatus(object sender, ExternalValveEventArgs e)
        {
            Console.WriteLine("{0}: {1}", e.InstanceId, e.Status);
        }

        static void PrintCompleted(object sender, WorkflowCompletedEventArgs e)
        {
            completed = true;
            Console.WriteLine("{0}: workflow completed", e.WorkflowInstance.InstanceId);
        }
    }
}
