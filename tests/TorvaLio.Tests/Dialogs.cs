using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorvaLio.Tests
{
    // Runs an action that opens a modal dialog (a MessageBox, say), and closes that dialog from a timer.
    static class Dialogs
    {
        // returns the captions of the dialogs that were closed
        public static string CloseWhile(Action action, Action<Form> answer = null)
        {
            string captions = "";
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    captions += dialog.Text + ";";
                    if (answer != null)
                        answer(dialog);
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
                timer.Stop();
                timer.Dispose();
            }
            return captions;
        }
    }
}
