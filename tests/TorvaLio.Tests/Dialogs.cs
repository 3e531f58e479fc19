using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorvaLio.Tests
{
    // Runs every test's window work on one thread: Mono's Windows Forms keeps its windows, timers and dialogs per thread.
    static class Ui
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static Ui()
        {
            // A background thread does not keep the test process alive once xUnit has finished.
            Thread thread = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true };
            // Windows Forms needs a single-threaded apartment for the clipboard, OLE and modal
            // dialogs, which the tests use.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action action)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { action(); }
                    catch (Exception ex) { error = ex; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            // Rethrowing through ExceptionDispatchInfo keeps the stack trace from the UI thread,
            // so a failed assertion points at the test line.
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }
    }

    // Runs an action that opens a modal dialog (a MessageBox, say), and closes that dialog from a timer.
    static class Dialogs
    {
        // returns the captions of the dialogs that were closed; a Windows Forms dialog with a button reading `button` is answered with it
        public static string CloseWhile(Action action, Action<Form> answer = null, string button = null)
        {
            string captions = "";
            // A Windows Forms timer ticks on this thread's message loop, and a modal dialog keeps
            // running that loop while it is open.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // The list is copied first, because closing a dialog removes it from
                // Application.OpenForms during the loop.
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    captions += dialog.Text + ";";
                    Button reply = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text == button);
                    // Only the program's own forms are handed to `answer`; a MessageBox falls
                    // through to the button or to Close.
                    if (answer != null && dialog.GetType().Assembly == typeof(MainForm).Assembly)
                        answer(dialog);
                    else if (reply != null)
                        reply.PerformClick();
                    else
                        dialog.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // The timer is stopped even when the action throws, so it cannot close a dialog
                // opened later by another test.
                timer.Stop();
                timer.Dispose();
            }
            return captions;
        }
    }
}
