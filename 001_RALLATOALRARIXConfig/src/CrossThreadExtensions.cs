using System;
using System.Windows.Forms;

namespace RALLATO.ALRARIX.Config
{
    public static class CrossThreadExtensions
    {
        /// <summary>
        /// When called off the UI thread, the action runs through Invoke, which blocks until it
        /// finishes and rethrows its exceptions. If the control's handle is not yet created,
        /// InvokeRequired is false and the action runs on the calling thread.
        /// </summary>
        public static void PerformSafely(this Control target, Action action)
        {
            if (target.InvokeRequired)
            {
                target.Invoke(action);
            }
            else
            {
                action();
            }
        }
        /// <summary>
        /// Same as above; Invoke passes the parameter boxed in an object array.
        /// </summary>
        public static void PerformSafely<T1>(this Control target, Action<T1> action, T1 parameter)
        {
            if (target.InvokeRequired)
            {
                target.Invoke(action, parameter);
            }
            else
            {
                action(parameter);
            }
        }
        /// <summary>
        /// When executing an Action on a form, check if the thread is safe via the InvokeRequired Property
        /// http://msdn.microsoft.com/en-US/library/ms171728.aspx
        /// If the thread is not safe, use the Invoke method for the form.
        /// This should be able to be called in a regular call stack.
        /// </summary>
        public static void PerformSafely<T1, T2>(this Control target, Action<T1, T2> action, T1 p1, T2 p2)
        {
            if (target.InvokeRequired)
            {
                target.Invoke(action, p1, p2);
            }
            else
            {
                action(p1, p2);
            }
        }
    }
}
