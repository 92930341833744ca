using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Mono's Windows Forms drives one window thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowTests
{
    static class Ui
    {
        [DllImport("libc")]
        static extern int setenv(string name, string value, int overwrite);

        [DllImport("libc")]
        static extern int unsetenv(string name);

        /// <summary>Wires the simulated unit's inputs (name, value pairs) for the next connection.</summary>
        public static void Wire(params string[] env)
        {
            foreach (string name in new[] { "HSDAQ_AI", "HSDAQ_DI", "HSDAQ_PULSE_HZ", "HSDAQ_TRIG_MS", "HSDAQ_SD" })
                unsetenv(name);
            for (int i = 0; i + 1 < env.Length; i += 2) setenv(env[i], env[i + 1], 1);
        }

        /// <summary>Runs a test body on an STA thread of its own, as a window program's Main does.</summary>
        public static void Run(Action body)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { failure = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null) ExceptionDispatchInfo.Capture(failure).Throw();
        }

        /// <summary>A control of a form, by its field name.</summary>
        public static T Get<T>(Form form, string name)
        {
            var field = form.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            return (T)field.GetValue(form);
        }

        /// <summary>Shows a window program's form and connects it to the simulated unit.</summary>
        public static void Connect(Form form, string button)
        {
            form.Show();
            Get<TextBox>(form, "IP_txt").Text = "127.0.0.1";
            Click(form, button);
        }

        public static void Click(Form form, string button)
        {
            Get<Button>(form, button).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Runs an action once, after `ms`, while the window thread handles events.</summary>
        public static void Later(int ms, Action action)
        {
            var timer = new System.Windows.Forms.Timer { Interval = ms };
            timer.Tick += (s, e) => { timer.Stop(); action(); };
            timer.Start();
        }

        /// <summary>Runs an action, closing any message box it shows; the box's texts, or null.</summary>
        public static string MessageDuring(Form form, Action action)
        {
            string shown = null;
            var watch = new System.Windows.Forms.Timer { Interval = 50 };
            watch.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
                if (box == null) return;
                shown = string.Join("|", box.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                    .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(box)));
                box.Close();
            };
            watch.Start();
            action();
            watch.Stop();
            return shown;
        }
    }
}
