/*
 * Tests RaiseEvent, which calls a handler and accepts a null one, and RaiseEventOnUIThread, which
 * is called from a background thread and runs the handler on the thread that created its Control
 * target. The Windows Forms collection stops these tests from running in parallel with the other
 * UI tests.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PELTANIX.Common.Extensions.Tests
{
    [Collection("Windows Forms")]
    public class EventExtendsionsTests
    {
        private class Listener : Control
        {
            /// <summary>
            /// Stays 0 until the handler runs; the wait loop polls it.
            /// </summary>
            public int ThreadId;

            public void OnRaised(object sender, EventArgs e)
            {
                ThreadId = Thread.CurrentThread.ManagedThreadId;
            }
        }

        [Fact]
        public void RaiseEventCallsTheHandler()
        {
            object seen = null;
            EventHandler<EventArgs> handler = (s, e) => seen = s;

            handler.RaiseEvent("sender", EventArgs.Empty);
            ((EventHandler<EventArgs>)null).RaiseEvent("sender", EventArgs.Empty);

            Assert.Equal("sender", seen);
        }

        [Fact]
        public void RaiseEventOnUIThreadRunsTheHandlerOnTheControlsThread()
        {
            using (var listener = new Listener())
            {
                listener.CreateControl();
                EventHandler<EventArgs> handler = listener.OnRaised;

                var raiser = new Thread(() => handler.RaiseEventOnUIThread(null, EventArgs.Empty));
                raiser.Start();
                var deadline = DateTime.Now.AddSeconds(10);
                // Application.DoEvents pumps messages so the marshalled call can run on this
                // thread; the ten-second deadline stops a failure from hanging the run.
                while (listener.ThreadId == 0 && DateTime.Now < deadline)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                raiser.Join(1000);

                Assert.Equal(Thread.CurrentThread.ManagedThreadId, listener.ThreadId);
            }
        }
    }
}
