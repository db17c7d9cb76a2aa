/*
 * Invokes EventHandler<T> delegates with a null check. The UI-thread variant walks the invocation
 * list and sends each subscriber whose target implements ISynchronizeInvoke to that target's
 * thread when InvokeRequired is set.
 */
using System;

namespace PELTANIX.Common.Extensions
{
    /// <summary>
    /// Event Extensions Class
    /// </summary>
    public static class EventExtendsions
    {
        /// <summary>
        /// Raises the event.
        /// </summary>
        public static void RaiseEvent<TEventArgs>(this EventHandler<TEventArgs> eventHandler, object sender, TEventArgs e) where TEventArgs : EventArgs
        {
            // With no subscribers the delegate is null, so raising the event does nothing.
            if (eventHandler != null)
            {
                eventHandler(sender, e);
            }
        }

        /// <summary>
        /// Raises the event on UI thread (if the event is subscribed by Windows-Control)
        /// </summary>
        public static void RaiseEventOnUIThread<TEventArgs>(this EventHandler<TEventArgs> eventHandler, object sender, TEventArgs e) where TEventArgs : EventArgs
        {
            if (eventHandler != null)
            {
                // Handlers are called one at a time in subscription order. An exception from one
                // handler stops the ones after it.
                foreach (EventHandler<TEventArgs> handler in eventHandler.GetInvocationList())
                {
                    // Static handlers have a null Target and are therefore called directly on the
                    // current thread.
                    var syncInvoke = handler.Target as System.ComponentModel.ISynchronizeInvoke;
                    if ((syncInvoke != null) && (syncInvoke.InvokeRequired))
                    {
                        // Invoke blocks until the handler has run on the owner's thread.
                        syncInvoke.Invoke(handler, new object[] { sender, e });
                    }
                    else
                    {
                        handler(sender, e);
                    }
                }
            }
        }
    }
}
