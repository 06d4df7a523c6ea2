/*
 * Test harness for the form. Each Driver makes a folder with missions\single and a user.ini, shows
 * the form, fixes its random generator, turns off the game launch and points the folder box at the
 * folder. Tests then drive the form through its controls and through the reflection helpers Get,
 * Set and Call. Pump and Stop keep the message loop turning until the BackgroundWorker finishes,
 * and Score feeds a finished mission log to bgW_Completed. A timer closes message boxes and
 * records their text. Test parallelism is off because the watchdog scans Application.OpenForms,
 * which is process-wide and would also see other tests' forms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using il2dover;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace dynmisDover.Tests
{
    /// <summary>
    /// The program's window on a temp folder laid out like the game's user folder. The form's
    /// members are private, so they are reached by reflection.
    /// </summary>
    internal sealed class Driver : IDisposable
    {
        internal readonly DynamicMissionForm Form;
        internal readonly string Folder;
        internal readonly List<string> MessageBoxes = new List<string>();
        internal int[] Scores;   // red and blue points of the mission last scored
        /// <summary>
        /// A modal message box runs its own message loop, so this UI-thread timer still ticks while
        /// the box blocks the caller.
        /// </summary>
        private readonly System.Windows.Forms.Timer watchdog = new System.Windows.Forms.Timer();

        internal Driver(int seed = 1, string folder = null)
        {
            // A Guid in "N" format gives every Driver its own folder; passing a folder reuses it
            // instead, as Reopened does.
            Folder = folder ?? Path.Combine(Path.GetTempPath(), "dynmis" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Folder, "missions", "single"));
            // Written only when absent, so a reused folder keeps the user.ini an earlier run
            // changed.
            if (!File.Exists(Path.Combine(Folder, "user.ini")))
                File.WriteAllText(Path.Combine(Folder, "user.ini"), "[rts]\n  mouse 1\n[Aircraft.Ju-88A-1]\n  serialNumber 1\n");
            // RunWorkerAsync captures this context, so RunWorkerCompleted is posted back to this
            // thread and runs when the tests pump messages.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Form = new DynamicMissionForm();
            // Show raises Load, so DynMis_Load has filled the campaign list before any field is
            // touched.
            Form.Show();
            Application.DoEvents();
            // A fixed seed makes the generated missions repeat from run to run.
            Set("rnd", new Random(seed));
            Ctl<CheckBox>("cbIL2start").Checked = false;
            // Runs textBox1_TextChanged, which sets DoverFolder and eventlog.
            Ctl<TextBox>("textBox1").Text = Folder;
            // a message box would block the run: note its text and close it
            watchdog.Interval = 100;
            watchdog.Tick += (s, e) =>
            {
                // ToList copies the matches first, because closing a form changes OpenForms during
                // the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    MessageBoxes.Add(string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)));
                    f.Close();
                }
            };
            watchdog.Start();
        }

        /// <summary>
        /// Finds static or instance fields of any visibility. An unknown name gives null, and Get
        /// or Set then fail with NullReferenceException.
        /// </summary>
        private static FieldInfo Field(Type t, string name)
        {
            return t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
        }

        internal T Get<T>(string name) { return (T)Field(typeof(DynamicMissionForm), name).GetValue(Form); }
        internal void Set(string name, object value) { Field(typeof(DynamicMissionForm), name).SetValue(Form, value); }
        internal T Ctl<T>(string name) where T : Control { return Get<T>(name); }

        /// <summary>
        /// Finds only non-public instance methods. An exception thrown inside is rethrown as itself
        /// with its stack trace kept, not wrapped in TargetInvocationException.
        /// </summary>
        internal object Call(string name, params object[] args)
        {
            try
            {
                return typeof(DynamicMissionForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                // Never reached, because Throw does not return, but the compiler needs it for
                // every path to end.
                throw;
            }
        }

        /// <summary>
        /// Changing SelectedIndex runs the form's campaign selection handler, which loads the
        /// campaign.
        /// </summary>
        internal void Campaign(int index) { Ctl<ComboBox>("cbTemplates").SelectedIndex = index; }

        /// <summary>A campaign whose first mission was started and stopped again.</summary>
        internal static Driver Started(int campaign, int army)
        {
            // Uses seed 1 and a fresh folder; the caller disposes the Driver.
            Driver d = new Driver();
            d.Campaign(campaign);
            d.Squadron(army);
            d.Ctl<Button>("bnStart").PerformClick();
            d.Stop();
            return d;
        }

        /// <summary>Chooses the first flyable squadron of the army (and class) and returns its key.</summary>
        internal string Squadron(int army, string classAir = "")
        {
            List<DynamicMissionForm.Squadron> flyable = Get<List<DynamicMissionForm.Squadron>>("flyableSqn");
            // An empty classAir matches every squadron, since Contains("") is true. No match gives
            // -1, so flyable[i] throws ArgumentOutOfRangeException.
            int i = flyable.FindIndex(s => s.army == army && s.classAir.Contains(classAir));
            Ctl<ComboBox>("cbSquadrons").SelectedIndex = i;
            return flyable[i].key;
        }

        internal string MissionFile(string ext)
        {
            // The extension is appended as given, so for BattleFile "x", ".mis" gives "x.mis" and
            // "main.jpg" gives "xmain.jpg".
            return Path.Combine(Folder, "missions", "single", Get<string>("BattleFile") + ext);
        }

        internal string IniFile { get { return Path.Combine(Folder, Get<string>("BattleFile") + ".ini"); } }
        internal string LogFile { get { return Path.Combine(Folder, "missionlog.txt"); } }

        /// <summary>
        /// Returns when done() is true or the time runs out, without failing on timeout. DoEvents
        /// lets posted worker events run here.
        /// </summary>
        internal void Pump(Func<bool> done, int seconds)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Stops the run and waits until the worker has ended.</summary>
        internal void Stop()
        {
            // The text change is what ends the worker's loop. Pump waits up to 10 seconds, and a
            // final DoEvents handles messages still queued.
            Ctl<Button>("bnStart").Text = "Start";
            Pump(() => !Get<System.ComponentModel.BackgroundWorker>("bgWorker").IsBusy, 10);
            Application.DoEvents();
        }

        /// <summary>
        /// Has bgW_Completed score a mission whose log holds these lines; returns what Start reads
        /// then ("Start" once the campaign is won).
        /// </summary>
        internal string Score(params string[] lines)
        {
            // The lines go between "DynMis start" and "DynMis stop" and are appended, so earlier
            // missions stay in the log.
            File.AppendAllText(LogFile, "DynMis start\n" + string.Join("\n", lines) + "\nDynMis stop\n");
            // Reproduces the state a finished run leaves: missionEnd true and the button still
            // reading "Stop".
            Set("missionEnd", true);
            Ctl<Button>("bnStart").Text = "Stop";
            Call("bgW_Completed", null, null);
            Scores = new[] { Get<int>("RedScore"), Get<int>("BlueScore") };
            // Read before Stop, which sets the text back to "Start".
            string start = Ctl<Button>("bnStart").Text;
            Stop();
            return start;
        }

        public void Dispose()
        {
            // The timer goes first so it cannot tick against a closed form.
            watchdog.Dispose();
            Form.Close();
            Form.Dispose();
            Application.DoEvents();
            // A locked file leaves the folder behind; an already-moved folder throws
            // DirectoryNotFoundException, an IOException, which is caught here too.
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
