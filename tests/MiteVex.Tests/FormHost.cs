/*
 * Hosts a MainForm on a background thread that runs its own message loop, and gives the tests ways
 * to run code there, wait for conditions and answer the form's dialogs. The static constructor
 * creates the temporary home and starts that thread once. Run and Post put actions on a shared
 * queue that a timer on that thread drains. Test parallelization is turned off for the assembly,
 * so the static queue and Home serve one test at a time.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ImuStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MiteVex.Tests
{
    /// <summary>
    /// Runs the program's main form as Program.Main makes it (its flags, Config.Load, then new MainForm) on a
    /// UI thread of its own, in a temporary home, optionally linked to the sensor stand-in's pty.
    /// </summary>
    public sealed class FormHost : IDisposable
    {
        /// <summary>
        /// One directory per test process, shared by every test in it.
        /// </summary>
        public static readonly string Home = Path.Combine(Path.GetTempPath(), "mitevex-tests-" + Guid.NewGuid().ToString("N"));
        private static readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();

        static FormHost()
        {
            Directory.CreateDirectory(Home);
            // Set before any form is built, so configuration that follows XDG_CONFIG_HOME is kept
            // under Home.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Home);
            // The static constructor waits on this until the timer runs, so no queued action is
            // left without a reader.
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                // A timer hands the queued actions to the message loop, so they also run while a
                // modal dialog has its own loop.
                var anchor = new Control();
                // Creating the handle on this thread ties the BeginInvoke calls below to this
                // thread's message loop.
                anchor.CreateControl();
                var timer = new System.Windows.Forms.Timer { Interval = 10 };
                timer.Tick += delegate
                {
                    Action action;
                    // BeginInvoke only posts each action, so the tick returns at once. An action
                    // that opens a modal dialog then does not stop later actions, which that
                    // dialog's loop dispatches.
                    while (queue.TryDequeue(out action))
                        anchor.BeginInvoke(action);
                };
                timer.Start();
                ready.Set();
                // A loop with no main form runs until the process ends; IsBackground keeps the
                // thread from holding the process open.
                Application.Run();
            }) { IsBackground = true };
            thread.Start();
            ready.WaitOne();
        }

        public MainForm Form { get; private set; }
        public Sensor Sensor { get; private set; }

        public FormHost(bool connect = false, SensorOptions options = null)
        {
            Run(() =>
            {
                // Calls the private static Program.Parse with no arguments, so the flags are those
                // of a start without a command line.
                typeof(MainForm).Assembly.GetType("MiteVex.Program").GetMethod("Parse", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new string[0] });
                Config.Load();
                // Forced off after Load, whatever the loaded configuration holds.
                Config.UdpCommunicationActive = false;
                Form = new MainForm();
                Form.Show();
            });
            if (!connect)
                return;
            Sensor = new Sensor(options ?? new SensorOptions { UdpListen = null });
            Sensor.Start();
            // Opens the Sensor's pty at 115200 baud, 8 data bits, no parity and one stop bit;
            // Form.Active must then turn true within WaitFor's default 15 seconds.
            Run(() => Form.ChangeSettings(Sensor.PtyPath, Parity.None, 8, StopBits.One, 115200));
            Assert.True(WaitFor(() => Form.Active), "no data from the stand-in");
        }

        /// <summary>
        /// Runs the action on the UI thread and blocks until it ends. An exception it throws is
        /// rethrown here wrapped in an AggregateException, and no completion within 60 seconds
        /// fails the test.
        /// </summary>
        public static void Run(Action action)
        {
            Exception error = null;
            var done = new ManualResetEvent(false);
            queue.Enqueue(() =>
            {
                try { action(); }
                catch (Exception e) { error = e; }
                done.Set();
            });
            Assert.True(done.WaitOne(60000), "the UI thread did not run the action");
            if (error != null)
                throw new AggregateException(error);
        }

        public static T Run<T>(Func<T> func)
        {
            T result = default(T);
            Run(() => { result = func(); });
            return result;
        }

        /// <summary>Starts an action on the UI thread without waiting (for actions that open dialogs).</summary>
        public static void Post(Action action)
        {
            // Nothing waits for the action, and any exception it throws stays on the UI thread, so
            // callers that must see one catch it inside the action.
            queue.Enqueue(action);
        }

        /// <summary>
        /// Polls every 50 ms until the condition holds or the time is up, then checks once more, so
        /// a condition that turns true at the deadline still counts.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 15000)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                if (condition())
                    return true;
                Thread.Sleep(50);
            }
            return condition();
        }

        /// <summary>Waits until reading the configuration has ended (the status label is cleared).</summary>
        public void WaitForSettings()
        {
            // Gives a read that has just started time to change the status label and button, so
            // the idle check cannot see the state from before the read.
            Thread.Sleep(300);
            Assert.True(WaitFor(() => Run(() => Form.statusLabel.Text == string.Empty && Form.btnGetSensorSettings.Enabled), 60000));
        }

        /// <summary>Waits for a message box, closes it with the given answer and gives its text.</summary>
        public static string CloseMessageBox(int milliseconds = 10000, DialogResult answer = DialogResult.OK)
        {
            // Stays null when no box shows within the time, because WaitFor's result is not
            // asserted here.
            string text = null;
            WaitFor(() => Run(() =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null)
                    return false;
                text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                // Setting DialogResult closes the modal box, and its ShowDialog returns this
                // answer.
                box.DialogResult = answer;
                return true;
            }), milliseconds);
            return text;
        }

        /// <summary>Waits for the open or save file dialog, enters the path and confirms it.</summary>
        public static void AnswerFileDialog(string path)
        {
            Assert.True(WaitFor(() => Run(() =>
            {
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm");
                if (dialog == null)
                    return false;
                // The path goes into the first editable combo box; the confirming button is found
                // by its text, Save or Open.
                dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                return true;
            })));
        }

        /// <summary>
        /// Finds an instance method by name, public or not; callers that touch controls wrap this
        /// in Run.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>
        /// The form is closed and disposed on the UI thread before the Sensor, which exists only
        /// when the constructor connected.
        /// </summary>
        public void Dispose()
        {
            Run(() =>
            {
                Form.Close();
                Form.Dispose();
            });
            if (Sensor != null)
                Sensor.Dispose();
        }
    }
}
