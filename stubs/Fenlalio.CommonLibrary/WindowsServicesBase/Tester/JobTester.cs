// Stand-in for Fenlalio.CommonLibrary's JobTester window.
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Fenlalio.CommonLibrary.WindowsServicesBase.DebugableJob;

namespace Fenlalio.CommonLibrary.WindowsServicesBase.Tester
{
    //--------------------------------------------------------------------------
    public class JobTester : Form
    {
        private readonly IDebugableJob job;
        private readonly Button executeButton = new Button { Text = "Execute", Dock = DockStyle.Top };
        private readonly TextBox logBox = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };

        //--------------------------------------------------------------------------
        public JobTester(IDebugableJob job)
        {
            this.job = job;
            Text = job.GetType().Name;
            Controls.Add(logBox);
            Controls.Add(executeButton);
            executeButton.Click += (sender, e) => ExecuteJob();
            LogListener listener = new LogListener(logBox);
            Trace.Listeners.Add(listener);
            FormClosed += (sender, e) => Trace.Listeners.Remove(listener);
        }

        //--------------------------------------------------------------------------
        private void ExecuteJob()
        {
            executeButton.Enabled = false;
            ThreadPool.QueueUserWorkItem(state =>
            {
                job.Execute();
                BeginInvoke((Action)(() => executeButton.Enabled = true));
            });
        }

        //--------------------------------------------------------------------------
        private class LogListener : TraceListener
        {
            private readonly TextBox box;

            //--------------------------------------------------------------------------
            public LogListener(TextBox box)
            {
                this.box = box;
            }

            //--------------------------------------------------------------------------
            public override void Write(string message)
            {
                box.BeginInvoke((Action)(() => box.AppendText(message)));
            }

            //--------------------------------------------------------------------------
            public override void WriteLine(string message)
            {
                Write(message + Environment.NewLine);
            }
        }
    }
}
