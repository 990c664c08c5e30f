using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTab;

// Windows Forms and the drawing library under it are not safe across threads: tests that make
// forms must not run side by side.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace NorneZo.Tests
{
    /// <summary>
    /// Drives forms as a user would: private controls are reached by field name, and every modal
    /// window (message box, file dialog, dialog form) that opens during an action is handed to an
    /// answer, which closes it.
    /// </summary>
    internal static class FormDriver
    {
        internal static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); ; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
        }

        internal static XtraTabControl Tabs(Form form) { return Field<XtraTabControl>(form, "tabControl1"); }

        internal static void Click(Form form, string item) { Field<ToolStripMenuItem>(form, item).PerformClick(); }

        internal static void Call(object owner, string method, params object[] args)
        {
            Type type = owner.GetType();
            MethodInfo m = null;
            for (; m == null && type != null; type = type.BaseType)
                m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            m.Invoke(owner, args);
        }

        /// <summary>Runs action; each modal window it opens goes to answer once. Returns how many opened.</summary>
        internal static int Answer(Action action, Action<Form> answer)
        {
            var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            int count = 0;
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!f.Modal || !f.Visible || !seen.Add(f))
                        continue;
                    count++;
                    // Answered after the tick, so a window the answer opens is seen by a later tick.
                    Form target = f;
                    target.BeginInvoke((Action)(() => answer(target)));
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return count;
        }

        /// <summary>Closes a modal window with result, as its button would.</summary>
        internal static void Press(Form form, DialogResult result)
        {
            form.DialogResult = result;
        }

        internal static bool IsFileDialog(Form form)
        {
            return All(form).OfType<ComboBox>().Any(c => c.DropDownStyle == ComboBoxStyle.DropDown);
        }

        /// <summary>Answers a file dialog with path, or cancels it when path is null.</summary>
        internal static void File(Form dialog, string path)
        {
            if (path == null)
            {
                dialog.DialogResult = DialogResult.Cancel;
                return;
            }
            All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            ((Button)dialog.AcceptButton).PerformClick();
        }

        internal static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }
    }
}
