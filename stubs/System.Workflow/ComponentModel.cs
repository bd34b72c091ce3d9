// Stands in for Windows Workflow Foundation 3 (System.Workflow.ComponentModel), which can't be had here:
// only the members that this project calls.
namespace System.Workflow.ComponentModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Reflection;
    using System.Workflow.Runtime;

    public class Activity
    {
        Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();
        internal WorkflowInstance instance;

        public string Name { get; set; }

        internal CompositeActivity Parent { get; set; }

        public Guid WorkflowInstanceId
        {
            get
            {
                return Instance.InstanceId;
            }
        }

        internal WorkflowInstance Instance
        {
            get
            {
                return Parent == null ? instance : Parent.Instance;
            }
        }

        public object GetValue(DependencyProperty dependencyProperty)
        {
            object value;
            if (!values.TryGetValue(dependencyProperty, out value))
            {
                return dependencyProperty.DefaultValue;
            }
            ActivityBind bind = value as ActivityBind;
            return bind == null ? value : bind.GetRuntimeValue(this);
        }

        public void SetValue(DependencyProperty dependencyProperty, object value)
        {
            values[dependencyProperty] = value;
        }

        public void SetBinding(DependencyProperty dependencyProperty, ActivityBind bind)
        {
            values[dependencyProperty] = bind;
        }

        internal virtual void Run()
        {
        }
    }

    public class CompositeActivity : Activity
    {
        ActivityCollection activities;

        public CompositeActivity()
        {
            activities = new ActivityCollection(this);
        }

        public ActivityCollection Activities
        {
            get
            {
                return activities;
            }
        }

        protected bool CanModifyActivities { get; set; }

        internal override void Run()
        {
            foreach (Activity activity in activities)
            {
                activity.Run();
            }
        }
    }

    public sealed class ActivityCollection : Collection<Activity>
    {
        CompositeActivity owner;

        internal ActivityCollection(CompositeActivity owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, Activity item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }
    }

    public sealed class DependencyProperty
    {
        internal object DefaultValue;

        /// <summary>
        /// The name and owner type are ignored, so registering the same name twice passes here;
        /// Windows Workflow Foundation records both and rejects a repeated registration for one
        /// owner type.
        /// </summary>
        public static DependencyProperty Register(string name, Type propertyType, Type ownerType)
        {
            DependencyProperty dependencyProperty = new DependencyProperty();
            dependencyProperty.DefaultValue = propertyType.IsValueType ? Activator.CreateInstance(propertyType) : null;
            return dependencyProperty;
        }
    }

    // Binds a property to the field or property Path of the enclosing activity called Name.
    public sealed class ActivityBind
    {
        public string Name { get; set; }

        public string Path { get; set; }

        internal object GetRuntimeValue(Activity activity)
        {
            Activity owner = activity;
            while (owner.Name != Name)
            {
                owner = owner.Parent;
            }
            FieldInfo field = owner.GetType().GetField(Path);
            if (field != null)
            {
                return field.GetValue(owner);
            }
            return owner.GetType().GetProperty(Path).GetValue(owner, null);
        }
    }

    public sealed class WorkflowParameterBinding
    {
        public object Value { get; set; }
    }
}

namespace System.Workflow.ComponentModel.Compiler
{
    using System;

    public enum ValidationOption
    {
        Required
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ValidationOptionAttribute : Attribute
    {
        /// <summary>
        /// The option is dropped here; the library attribute keeps it in its ValidationOption
        /// property.
        /// </summary>
        public ValidationOptionAttribute(ValidationOption validationOption)
        {
        }
    }
}

namespace System.Workflow.ComponentModel.Design
{
    /// <summary>
    /// An empty class here, while the library's ActivityToolboxItem derives from the designer
    /// ToolboxItem class.
    /// </summary>
    public class ActivityToolboxItem
    {
    }
}

namespace System.Workflow.ComponentModel.Serialization
{
    // Placeholder: the project only names this namespace in a using directive.
    internal static class Placeholder
    {
    }
}
