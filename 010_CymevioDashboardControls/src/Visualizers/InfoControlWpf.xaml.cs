/*
 * Shows progress and error text in one label; StartProgress and StopProgress do nothing, and
 * DoProgress ignores its step number.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    /// <summary>
    /// Interaction logic for InfoControlWpf.xaml
    /// </summary>
    public partial class InfoControlWpf : UserControl
    {
        public InfoControlWpf()
        {
            InitializeComponent();
        }

        public void StartProgress()
        {
        }

        public void StopProgress()
        {
        }

        public void DoProgress(string msg, int step)
        {
            label1.Content = msg;
        }

        public void VisualizeError(Exception exp)
        {
            // Replaces any progress text with the message prefixed by "Error:".
            label1.Content = "Error:" + exp.Message;
        }
    }
}
