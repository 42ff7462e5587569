using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Registration.Managers;
using Servers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// What the tests share: the program's context, the stand-ins on the ports of App.config, and a
    /// UI thread whose open windows a test can answer.
    /// </summary>
    public static class Support
    {
        public const int LicencePort = 18641, UpdatePort = 18642, VideoPort = 18643;

        /// <summary>
        /// Lets this assembly run as the entry assembly, which the program's code reads, as
        /// ClipExtractor.exe is when it runs.
        /// </summary>
        static void Main()
        {
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void EnterProgram()
        {
            AppDomain.CurrentDomain.ExecuteAssembly(typeof(Support).Assembly.Location);
        }

        public static string BinFolder
        {
            get { return Path.GetDirectoryName(new Uri(typeof(Support).Assembly.CodeBase).LocalPath); }
        }

        public static HttpServer Start(HttpServer server)
        {
            server.Start();
            return server;
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "clip-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static void ClearRegistration()
        {
            File.Delete(SettingManager.RegistrationFile);
            File.Delete(SettingManager.TrialFile);
        }

        /// <summary>
        /// A private field of owner, declared by its class or a base class.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); ; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
        }

        public static void Call(object owner, string method)
        {
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Hands each visible window (the windows of every thread) to answer every 200 ms, on the
        /// window's own thread, until the returned timer is disposed.
        /// </summary>
        public static System.Threading.Timer WatchWindows(int delay, Action<Form> answer)
        {
            return new System.Threading.Timer(delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.Visible && form.IsHandleCreated)
                        form.BeginInvoke(new MethodInvoker(delegate { answer(form); }));
                }
            }, null, delay, 200);
        }

        /// <summary>
        /// Writes a shell script that can be run.
        /// </summary>
        public static void WriteScript(string path, string text)
        {
            File.WriteAllText(path, "#!/bin/sh\n" + text);
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
        }

        /// <summary>
        /// Runs action on a new UI thread. While it runs, each visible window is handed to answer
        /// (see WatchWindows); the captions of the windows seen are returned.
        /// </summary>
        public static List<string> RunUi(Action action, Action<Form> answer)
        {
            List<string> seen = new List<string>();
            Exception error = null;
            Thread thread = new Thread(delegate ()
            {
                System.Threading.Timer timer = WatchWindows(500, delegate (Form form)
                {
                    lock (seen)
                        if (!seen.Contains(form.Text)) seen.Add(form.Text);
                    answer(form);
                });
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                timer.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(90000), "the UI did not finish");
            if (error != null)
                throw new Exception(error.Message, error);
            return seen;
        }

        /// <summary>
        /// The message of a message box; null for any other window.
        /// </summary>
        public static string MessageText(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return text == null ? null : (string)text.GetValue(form);
        }

        /// <summary>
        /// Pumps window messages until done holds, for at most the given seconds.
        /// </summary>
        public static void WaitFor(Func<bool> done, int seconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.True(done(), "timed out");
        }

        /// <summary>
        /// Runs a program of this folder under Mono, as its users run it, and waits for it.
        /// </summary>
        public static Process RunProgram(string program, string arguments, string workingFolder)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + program + "\" " + arguments);
            info.UseShellExecute = false;
            info.WorkingDirectory = workingFolder;
            Process process = Process.Start(info);
            Assert.True(process.WaitForExit(60000));
            return process;
        }
    }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
