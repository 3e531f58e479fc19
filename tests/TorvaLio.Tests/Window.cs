/*
 * Wraps a real MainForm for tests. Field and Get read private instance fields by name through
 * reflection, and Call invokes private methods the same way. Click, Mouse and Type imitate user
 * input, and each ends with Application.DoEvents so queued handlers run before the test reads
 * state. Dispose clears the form's modified flag before closing it.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace TorvaLio.Tests
{
    // The real MainForm, shown, with its private parts reached by reflection.
    sealed class Window : IDisposable
    {
        /// <summary>
        /// Only non-public instance members are found; for any other name GetField returns null and
        /// the cast in Field throws.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public readonly MainForm Form = new MainForm();

        public Window()
        {
            Form.Show();
            // Pumps messages so the form's startup handlers have run before any test reads it.
            Application.DoEvents();
        }

        /// <summary>
        /// Static so it also reaches the controls of dialogs such as the options and label forms.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Private).GetValue(owner);
        }

        public T Get<T>(string name)
        {
            return Field<T>(Form, name);
        }

        public void Call(string method, params object[] arguments)
        {
            typeof(MainForm).GetMethod(method, Private).Invoke(Form, arguments);
        }

        public DataGridView Grid { get { return Get<DataGridView>("dataGridView1"); } }
        public Chart Chart { get { return Get<Chart>("chart1"); } }
        /// <summary>
        /// Fit output lives in the private FitResults annotation, which the fit tests read as text.
        /// </summary>
        public string Results { get { return Get<CalloutAnnotation>("FitResults").Text; } }

        public void Click(string item)
        {
            Get<ToolStripItem>(item).PerformClick();
            Application.DoEvents();
        }

        // a mouse button event on the chart, at a pixel: "OnMouseDown", "OnMouseMove", "OnMouseUp" or "OnMouseClick"
        public void Mouse(string handler, double x, double y)
        {
            // Invokes the protected Control handler by reflection, which dispatches to the chart's
            // override, with the left button, one click and no wheel delta; coordinates are
            // truncated, so 10.9 becomes 10.
            typeof(Control).GetMethod(handler, Private).Invoke(Chart, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)x, (int)y, 0) });
            Application.DoEvents();
        }

        // types into a cell as a user does: edit, then leave the cell
        public void Type(int column, int row, string text)
        {
            // Selecting the cell first makes BeginEdit open that cell's editor.
            Grid.CurrentCell = Grid[column, row];
            Grid.BeginEdit(true);
            Grid.EditingControl.Text = text;
            // Committing the edit is the step a user takes by leaving the cell, so the form's cell
            // handlers see the text.
            Grid.EndEdit();
            Application.DoEvents();
        }

        /// <summary>
        /// values[i] goes into row i, starting at row 0 and overwriting what was there.
        /// </summary>
        public void TypeRows(int column, params string[] values)
        {
            for (int row = 0; row < values.Length; row++)
                Type(column, row, values[row]);
        }

        public void Dispose()
        {
            // Typing marks the form as modified, and the flag is cleared before Close so closing
            // proceeds as for an unchanged file.
            typeof(MainForm).GetField("fileModified", Private).SetValue(Form, false);
            Form.Close();
            Form.Dispose();
        }
    }
}
