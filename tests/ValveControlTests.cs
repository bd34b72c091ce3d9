/*
 * Checks the valve workflow end to end. xUnit builds a new class instance for each test, so every
 * test gets its own runtime and a freshly started WFValveControl instance, and its status list
 * begins with what the first state reports. The tests expect CLOSE at start, then OPEN or CLOSE
 * after the matching command. Exit from the closed state should complete the workflow, and exit or
 * a second open while open should be refused.
 */
namespace UsingWCAInWF.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Workflow.Activities;
    using System.Workflow.Runtime;
    using cyvario.ClassCommunication;
    using Xunit;

    // Joins the classes as Program does; the valve is shared, so each test keeps only its own instance's statuses.
    public class ValveControlTests
    {
        CommunicationManager manager;
        WorkflowInstance instance;
        List<string> statuses = new List<string>();
        bool completed = false;

        public ValveControlTests()
        {
            WorkflowRuntime runtime = new WorkflowRuntime();
            manager = new CommunicationManager(runtime);
            manager.RegisterCommunicationService();
            manager.Valve.EventValveStatus += new EventHandler<ExternalValveEventArgs>(RecordStatus);
            runtime.WorkflowCompleted += new EventHandler<WorkflowCompletedEventArgs>(RecordCompleted);
            instance = runtime.CreateWorkflow(typeof(WFValveControl));
            instance.Start();
        }

        void RecordStatus(object sender, ExternalValveEventArgs e)
        {
            if (e.InstanceId == instance.InstanceId)
            {
                statuses.Add(e.Status);
            }
        }

        void RecordCompleted(object sender, WorkflowCompletedEventArgs e)
        {
            // The OR keeps the flag true once this instance has completed, whatever later
            // completion events report.
            completed = completed || e.WorkflowInstance == instance;
        }

        [Fact]
        public void StartReportsClose()
        {
            Assert.Equal(new string[] { "CLOSE" }, statuses);
        }

        [Fact]
        public void OpenReportsOpen()
        {
            manager.Valve.RaiseOpen(instance.InstanceId);
            Assert.Equal(new string[] { "CLOSE", "OPEN" }, statuses);
        }

        [Fact]
        public void CloseReportsClose()
        {
            manager.Valve.RaiseOpen(instance.InstanceId);
            manager.Valve.RaiseClose(instance.InstanceId);
            Assert.Equal(new string[] { "CLOSE", "OPEN", "CLOSE" }, statuses);
        }

        [Fact]
        public void ExitCompletesTheWorkflow()
        {
            manager.Valve.RaiseExit(instance.InstanceId);
            Assert.True(completed);
            // Completion through exit adds no status beyond the initial CLOSE.
            Assert.Equal(new string[] { "CLOSE" }, statuses);
        }

        [Fact]
        public void CommandThatTheStateDoesNotTakeIsRefusedAndLeavesTheState()
        {
            manager.Valve.RaiseOpen(instance.InstanceId);
            Assert.Throws<EventDeliveryFailedException>(() => manager.Valve.RaiseExit(instance.InstanceId));
            // A second open is refused like exit. The close that follows still succeeds, which
            // shows that both refusals left the instance in its open state.
            Assert.Throws<EventDeliveryFailedException>(() => manager.Valve.RaiseOpen(instance.InstanceId));
            manager.Valve.RaiseClose(instance.InstanceId);
            Assert.False(completed);
            Assert.Equal(new string[] { "CLOSE", "OPEN", "CLOSE" }, statuses);
        }
    }
}
