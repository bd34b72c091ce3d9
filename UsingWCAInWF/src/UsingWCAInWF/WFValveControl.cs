/*
 * Runs a valve as a state machine workflow with four states. StateInit records the instance id and
 * moves straight to stateClose. In stateClose, an OpenValve event leads to stateOpen and an Exit
 * event leads to stateExit, which completes the workflow. In stateOpen, a CloseValve event leads
 * back to stateClose. On entering stateClose or stateOpen, the workflow first writes the new state
 * name into status and then calls StatusValve, which reads the shared status and _wfGuid1 fields
 * through bindings.
 */
namespace UsingWCAInWF
{
    using System;
    using System.Workflow.Activities;
    using System.ComponentModel.Design;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.Activities.Rules;
    using cyvario.customactivities;

    public sealed class WFValveControl : StateMachineWorkflowActivity
    {
        private CodeActivity codeActivity3;
        private CodeActivity codeActivity1;
        private StateActivity stateClose;
        private StateActivity stateExit;
        private StateActivity stateOpen;
        private SetStateActivity setStateActivity1;
        private StateInitializationActivity stateInitializationActivity1;
        private Exit exit1;
        private SetStateActivity setStateActivity2;
        private OpenValve openValve1;
        private EventDrivenActivity eventDrivenExitControl;
        private EventDrivenActivity eventDrivenOpenValve;
        private SetStateActivity setStateActivity4;
        private CloseValve closeValve1;
        private EventDrivenActivity eventDrivenActivity1;
        private StatusValve statusValve3;
        private StatusValve statusValve1;
        private StateInitializationActivity stateInitializationActivity3;
        private StateInitializationActivity stateInitializationActivity2;
        private SetStateActivity setStateActivity3;
        private CodeActivity codeInitVariables;
        private StateActivity StateInit;

        /// <summary>
        /// These fields are public and are found by the ActivityBind paths "status" and "_wfGuid1",
        /// so renaming either one breaks the StatusValve bindings.
        /// </summary>
        public string status = string.Empty;
        public Guid _wfGuid1 = new Guid();

        public WFValveControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs before the move to stateClose, so the first StatusValve call sends the real
        /// instance id and not the empty Guid that _wfGuid1 starts with.
        /// </summary>
        private void InitVariables(object sender, EventArgs e)
        {
            this._wfGuid1 = this.WorkflowInstanceId;
            this.status = "INIT";
        }

        /// <summary>
        /// Each status handler is added before its StatusValve in the same initialization activity,
        /// so the StatusValve call reports the state just entered.
        /// </summary>
        private void InitialiseCloseState(object sender, EventArgs e)
        {
            this.status = "CLOSE";
        }

        private void InitializeOpenState(object sender, EventArgs e)
        {
            this.status = "OPEN";
        }

        private void InitializeExitState(object sender, EventArgs e)
        {
            this.status = "EXIT";
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            ActivityBind openStatusBind = new ActivityBind();
            ActivityBind openGuidBind = new ActivityBind();
            ActivityBind closeStatusBind = new ActivityBind();
            ActivityBind closeGuidBind = new ActivityBind();
            this.statusValve3 = new StatusValve();
            this.codeActivity3 = new CodeActivity();
            this.setStateActivity4 = new SetStateActivity();
            this.closeValve1 = new CloseValve();
            this.statusValve1 = new StatusValve();
            this.codeActivity1 = new CodeActivity();
            this.setStateActivity3 = new SetStateActivity();
            this.exit1 = new Exit();
            this.setStateActivity2 = new SetStateActivity();
            this.openValve1 = new OpenValve();
            this.setStateActivity1 = new SetStateActivity();
            this.codeInitVariables = new CodeActivity();
            this.stateInitializationActivity3 = new StateInitializationActivity();
            this.eventDrivenActivity1 = new EventDrivenActivity();
            this.stateInitializationActivity2 = new StateInitializationActivity();
            this.eventDrivenExitControl = new EventDrivenActivity();
            this.eventDrivenOpenValve = new EventDrivenActivity();
            this.stateInitializationActivity1 = new StateInitializationActivity();
            this.stateExit = new StateActivity();
            this.stateOpen = new StateActivity();
            this.stateClose = new StateActivity();
            this.StateInit = new StateActivity();
            // 
            // statusValve3
            // 
            this.statusValve3.Name = "statusValve3";
            openStatusBind.Name = "WFValveControl";
            openStatusBind.Path = "status";
            openGuidBind.Name = "WFValveControl";
            openGuidBind.Path = "_wfGuid1";
            this.statusValve3.SetBinding(StatusValve.statusProperty, openStatusBind);
            this.statusValve3.SetBinding(StatusValve.wfGuidProperty, openGuidBind);
            // 
            // codeActivity3
            // 
            this.codeActivity3.Name = "codeActivity3";
            this.codeActivity3.ExecuteCode += new EventHandler(this.InitializeOpenState);
            // 
            // setStateActivity4
            // 
            this.setStateActivity4.Name = "setStateActivity4";
            this.setStateActivity4.TargetStateName = "stateClose";
            // 
            // closeValve1
            // 
            this.closeValve1.Name = "closeValve1";
            this.closeValve1.Sender = null;
            // 
            // statusValve1
            // 
            this.statusValve1.Name = "statusValve1";
            closeStatusBind.Name = "WFValveControl";
            closeStatusBind.Path = "status";
            closeGuidBind.Name = "WFValveControl";
            closeGuidBind.Path = "_wfGuid1";
            this.statusValve1.SetBinding(StatusValve.statusProperty, closeStatusBind);
            this.statusValve1.SetBinding(StatusValve.wfGuidProperty, closeGuidBind);
            // 
            // codeActivity1
            // 
            this.codeActivity1.Name = "codeActivity1";
            this.codeActivity1.ExecuteCode += new EventHandler(this.InitialiseCloseState);
            // 
            // setStateActivity3
            // 
            this.setStateActivity3.Name = "setStateActivity3";
            this.setStateActivity3.TargetStateName = "stateExit";
            // 
            // exit1
            // 
            this.exit1.Name = "exit1";
            this.exit1.Sender = null;
            // 
            // setStateActivity2
            // 
            this.setStateActivity2.Name = "setStateActivity2";
            this.setStateActivity2.TargetStateName = "stateOpen";
            // 
            // openValve1
            // 
            this.openValve1.Name = "openValve1";
            this.openValve1.Sender = null;
            // 
            // setStateActivity1
            // 
            this.setStateActivity1.Name = "setStateActivity1";
            this.setStateActivity1.TargetStateName = "stateClose";
            // 
            // codeInitVariables
            // 
            this.codeInitVariables.Name = "codeInitVariables";
            this.codeInitVariables.ExecuteCode += new EventHandler(this.InitVariables);
            // 
            // stateInitializationActivity3
            // 
            this.stateInitializationActivity3.Activities.Add(this.codeActivity3);
            this.stateInitializationActivity3.Activities.Add(this.statusValve3);
            this.stateInitializationActivity3.Name = "stateInitializationActivity3";
            // 
            // eventDrivenActivity1
            // 
            this.eventDrivenActivity1.Activities.Add(this.closeValve1);
            this.eventDrivenActivity1.Activities.Add(this.setStateActivity4);
            this.eventDrivenActivity1.Name = "eventDrivenActivity1";
            // 
            // stateInitializationActivity2
            // 
            this.stateInitializationActivity2.Activities.Add(this.codeActivity1);
            this.stateInitializationActivity2.Activities.Add(this.statusValve1);
            this.stateInitializationActivity2.Name = "stateInitializationActivity2";
            // 
            // eventDrivenExitControl
            // 
            this.eventDrivenExitControl.Activities.Add(this.exit1);
            this.eventDrivenExitControl.Activities.Add(this.setStateActivity3);
            this.eventDrivenExitControl.Name = "eventDrivenExitControl";
            // 
            // eventDrivenOpenValve
            // 
            this.eventDrivenOpenValve.Activities.Add(this.openValve1);
            this.eventDrivenOpenValve.Activities.Add(this.setStateActivity2);
            this.eventDrivenOpenValve.Name = "eventDrivenOpenValve";
            // 
            // stateInitializationActivity1
            // 
            this.stateInitializationActivity1.Activities.Add(this.codeInitVariables);
            this.stateInitializationActivity1.Activities.Add(this.setStateActivity1);
            this.stateInitializationActivity1.Name = "stateInitializationActivity1";
            // 
            // stateExit
            // 
            this.stateExit.Name = "stateExit";
            // 
            // stateOpen
            // 
            this.stateOpen.Activities.Add(this.eventDrivenActivity1);
            this.stateOpen.Activities.Add(this.stateInitializationActivity3);
            this.stateOpen.Name = "stateOpen";
            // 
            // stateClose
            // 
            this.stateClose.Activities.Add(this.eventDrivenOpenValve);
            this.stateClose.Activities.Add(this.eventDrivenExitControl);
            this.stateClose.Activities.Add(this.stateInitializationActivity2);
            this.stateClose.Name = "stateClose";
            // 
            // StateInit
            // 
            this.StateInit.Activities.Add(this.stateInitializationActivity1);
            this.StateInit.Name = "StateInit";
            // 
            // WFValveControl
            // 
            this.Activities.Add(this.StateInit);
            this.Activities.Add(this.stateClose);
            this.Activities.Add(this.stateOpen);
            this.Activities.Add(this.stateExit);
            this.CompletedStateName = "stateExit";
            this.DynamicUpdateCondition = null;
            this.InitialStateName = "StateInit";
            this.Name = "WFValveControl";
            this.CanModifyActivities = false;
        }
    }
}
