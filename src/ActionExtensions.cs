/*
 * Runs an action on the UI dispatcher from any thread. On the UI thread the action runs inline; on
 * any other thread it is queued, and the caller returns before it runs.
 */
namespace Shortcuts
{
    using System;
    using System.Windows;
    using System.Windows.Threading;

    public static class ActionExtensions
    {
        public static void UIThreadInvoke(this Action a)
        {
            var dispatcher = Deployment.Current.Dispatcher;
            if (dispatcher.CheckAccess())
            {
                a.Invoke();
                return;
            }

            dispatcher.BeginInvoke(a);
        }

        public static void UIThreadInvoke<T>(this Action<T> a, T obj) 
        {
            var dispatcher = Deployment.Current.Dispatcher;
            if (dispatcher.CheckAccess())
            {
                a.Invoke(obj);
                return;
            }

            // BeginInvoke hands obj to the delegate through this one-element argument array.
            dispatcher.BeginInvoke(a, new object[] { obj });
        }
    }
}
