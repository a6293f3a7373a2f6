/*
 * Hosts a child process inside a rich text box. StartProcess launches the process with all three
 * standard streams redirected. Its asynchronous output and error readers pass each line to Write,
 * which moves onto the UI thread, colours the appended text and moves inputStart to the end.
 * TextBox_KeyDown treats everything before inputStart as read-only output, and on Enter it sends
 * the text typed after inputStart to the process's standard input. StartProcess and Dispose both
 * call StopProcess, which kills any running process, so the control holds at most one process at a
 * time.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Cymevio.Database.Shared.Win
{
    /// <summary>
    /// A shell console in a text box: the output and error streams of the started process are
    /// appended, and a line typed after the last output is sent to its input on Enter.
    /// </summary>
    public class ConsoleControl : UserControl
    {
        private readonly RichTextBox textBox = new RichTextBox
        {
            Dock = DockStyle.Fill, BackColor = Color.Black, ForeColor = Color.White,
            Font = new Font(FontFamily.GenericMonospace, 9f), DetectUrls = false, WordWrap = false
        };
        /// <summary>
        /// Backing field of IsInputEnabled; the setter also keeps the text box's ReadOnly flag in
        /// step with it.
        /// </summary>
        private bool isInputEnabled = true;
        /// <summary>
        /// Index in the text where the user's typed line begins; Write and the Enter key move it to
        /// the end of the text, and ClearOutput resets it to 0.
        /// </summary>
        private int inputStart;

        public ConsoleControl()
        {
            Controls.Add(textBox);
            textBox.KeyDown += TextBox_KeyDown;
        }

        public Process CurrentProcess { get; private set; }

        public bool IsProcessRunning
        {
            get
            {
                // HasExited throws InvalidOperationException when the Process object has no
                // associated process; that case counts as not running.
                try { return CurrentProcess != null && !CurrentProcess.HasExited; }
                catch (InvalidOperationException) { return false; }
            }
        }

        /// <summary>When set, the start and the exit of the process are written to the console.</summary>
        public bool ShowDiagnostics { get; set; }

        public bool IsInputEnabled
        {
            get { return isInputEnabled; }
            set { isInputEnabled = value; textBox.ReadOnly = !value; }
        }

        public void StartProcess(string fileName, string arguments)
        {
            // A process started earlier is killed before CurrentProcess is replaced.
            StopProcess();
            var info = new ProcessStartInfo(fileName, arguments ?? string.Empty)
            {
                UseShellExecute = false, CreateNoWindow = true, RedirectStandardInput = true,
                RedirectStandardOutput = true, RedirectStandardError = true
            };
            // EnableRaisingEvents must be set for the Exited handler to be called.
            var process = new Process { StartInfo = info, EnableRaisingEvents = true };
            // Data is null when the stream closes, so that final event writes nothing; every other
            // line gets back the newline that the line reader stripped.
            process.OutputDataReceived += (s, e) => { if (e.Data != null) Write(e.Data + Environment.NewLine, textBox.ForeColor); };
            process.ErrorDataReceived += (s, e) => { if (e.Data != null) Write(e.Data + Environment.NewLine, Color.Red); };
            process.Exited += (s, e) =>
            {
                if (ShowDiagnostics)
                    Write("Process exited with code " + process.ExitCode + Environment.NewLine, Color.Gray);
            };
            process.Start();
            CurrentProcess = process;
            if (ShowDiagnostics)
                Write("Started " + fileName + " " + arguments + Environment.NewLine, Color.Gray);
            // Reading starts only after CurrentProcess is set and the start message is written, so
            // the start line is appended before any output line is queued.
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        public void StopProcess()
        {
            if (IsProcessRunning)
                CurrentProcess.Kill();
            CurrentProcess = null;
        }

        public void ClearOutput()
        {
            textBox.Clear();
            inputStart = 0;
        }

        private void Write(string text, Color color)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                // Stream events arrive on worker threads, so the write is posted to the UI thread;
                // BeginInvoke does not block the reader.
                BeginInvoke((Action)(() => Write(text, color)));
                return;
            }
            // Putting the caret at the end before setting SelectionColor makes the colour apply
            // only to the appended text.
            textBox.SelectionStart = textBox.TextLength;
            textBox.SelectionColor = color;
            textBox.AppendText(text);
            // Everything written so far becomes output, including any line the user had typed but
            // not yet sent, so that text is no longer sent on Enter.
            inputStart = textBox.TextLength;
            textBox.SelectionStart = inputStart;
            textBox.ScrollToCaret();
        }

        // Text before the input position is output and stays as it is.
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Example with inputStart 10: a caret at 4, or a Backspace at exactly 10 with no
            // selection, counts as editing output; a Backspace at 12 does not.
            bool editsOutput = textBox.SelectionStart < inputStart
                || (e.KeyCode == Keys.Back && textBox.SelectionStart == inputStart && textBox.SelectionLength == 0);
            // Arrow, Home, End and Ctrl combinations pass through unchanged. Any other key first
            // moves the caret to the end so that typing lands in the input line, and Backspace or
            // Delete is then dropped.
            if (editsOutput && !e.Control && e.KeyCode != Keys.Left && e.KeyCode != Keys.Right
                && e.KeyCode != Keys.Up && e.KeyCode != Keys.Down && e.KeyCode != Keys.Home && e.KeyCode != Keys.End)
            {
                textBox.SelectionStart = textBox.TextLength;
                if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
                    e.SuppressKeyPress = true;
            }
            if (e.KeyCode == Keys.Enter)
            {
                // Suppressing the key stops the text box from inserting its own line break; the
                // line is read first, then one newline is appended.
                e.SuppressKeyPress = true;
                // Math.Min keeps Substring in range if the text has become shorter than
                // inputStart.
                string line = textBox.Text.Substring(Math.Min(inputStart, textBox.TextLength));
                textBox.AppendText(Environment.NewLine);
                inputStart = textBox.TextLength;
                // Without a running process, the line is only echoed in the box.
                if (IsProcessRunning)
                    CurrentProcess.StandardInput.WriteLine(line);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The process is killed only on explicit disposal, not from the finalizer path.
            if (disposing)
                StopProcess();
            base.Dispose(disposing);
        }
    }
}
