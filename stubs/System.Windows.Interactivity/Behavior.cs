// Stand-in for the Blend SDK's System.Windows.Interactivity (Behavior<T>), not served by a package registry here:
// a behaviour attaches to one element (Attach/Detach) and calls OnAttached/OnDetaching.
using System;

namespace System.Windows.Interactivity
{
    public abstract class Behavior<T> : DependencyObject where T : DependencyObject
    {
        private T associatedObject;

        protected T AssociatedObject
        {
            get { return associatedObject; }
        }

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == associatedObject) return;
            if (associatedObject != null) throw new InvalidOperationException("The behavior is attached already.");
            associatedObject = (T)dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            associatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }
}
