/*
 * Keeps a console inside one multiline TextBox: text before inputStart is the transcript ending in
 * the prompt, and text from inputStart on is the command being typed. WritePrompt moves inputStart
 * forward. The key handlers guard the transcript, turn Enter into a CommandEntered event, and let
 * Up/Down swap the input for entries from history.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Cymevio.Common.Shell
{
    /// <summary>
    /// A console: text is typed after the prompt on the last line, and Enter raises
    /// CommandEntered with it and starts a new prompt line. Up and Down walk the commands entered
    /// before; text before the prompt cannot be edited.
    /// </summary>
    public class ShellControl : UserControl
    {
        private readonly TextBox shell = new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both, WordWrap = false, AcceptsReturn = true, AcceptsTab = true };
        private readonly List<string> history = new List<string>();
        /// <summary>
        /// Position in history for Up/Down; after each Enter it is reset to history.Count, one past
        /// the last entry, so the first Up shows the newest command.
        /// </summary>
        private int historyIndex;
        private string prompt = ">";
        /// <summary>
        /// Offset in shell.Text where the editable command begins, just after the last prompt;
        /// QueryText, SetContent and the edit guards all measure from it.
        /// </summary>
        private int inputStart;

        public event EventCommandEntered CommandEntered;

        public ShellControl()
        {
            Controls.Add(shell);
            shell.KeyDown += shell_KeyDown;
            shell.KeyPress += shell_KeyPress;
            WritePrompt();
        }

        public string Prompt
        {
            get { return prompt; }
            // Cuts the text back to before the old prompt, writes the new prompt and re-appends
            // the command; e.g. "a\r\n>sel" with inputStart 4 keeps "a\r\n" and becomes
            // "a\r\n:sel" for prompt ":".
            set
            {
                string input = QueryText;
                shell.Text = shell.Text.Substring(0, inputStart - prompt.Length);
                prompt = value;
                WritePrompt();
                shell.AppendText(input);
            }
        }

        public Color ShellTextBackColor { get { return shell.BackColor; } set { shell.BackColor = value; } }
        public Color ShellTextForeColor { get { return shell.ForeColor; } set { shell.ForeColor = value; } }
        public Font ShellTextFont { get { return shell.Font; } set { shell.Font = value; } }

        /// <summary>
        /// The command typed after the prompt.
        /// </summary>
        public string QueryText
        {
            get { return shell.Text.Substring(inputStart); }
        }

        public string SelectedText
        {
            get { return shell.SelectedText; }
        }

        /// <summary>
        /// The selected text, or the command when nothing is selected.
        /// </summary>
        public string Selection
        {
            get { return shell.SelectionLength > 0 ? shell.SelectedText : QueryText; }
        }

        public void SetContent(string text)
        {
            shell.Text = shell.Text.Substring(0, inputStart) + text;
            shell.SelectionStart = shell.TextLength;
        }

        public void AppendText(string text)
        {
            shell.SelectionStart = shell.TextLength;
            shell.AppendText(text);
        }

        public void SetFocus()
        {
            shell.Focus();
            shell.SelectionStart = shell.TextLength;
        }

        public void Undo() { shell.Undo(); }
        // A TextBox keeps one undo step; undoing again redoes it.
        public void Redo() { shell.Undo(); }
        public void Cut() { if (shell.SelectionStart >= inputStart) shell.Cut(); }
        public void Paste() { MoveIntoInput(); shell.Paste(); }
        public void SelectAll() { shell.SelectAll(); }

        /// <summary>
        /// Selects the next occurrence of the selected text after it.
        /// </summary>
        public void FindNext()
        {
            if (shell.SelectionLength == 0)
                return;
            // Searches case-insensitively from one past the selection start; if nothing follows,
            // it wraps and searches from the start, which at worst finds the current selection
            // again.
            int i = shell.Text.IndexOf(shell.SelectedText, shell.SelectionStart + 1, StringComparison.OrdinalIgnoreCase);
            if (i < 0)
                i = shell.Text.IndexOf(shell.SelectedText, StringComparison.OrdinalIgnoreCase);
            shell.Select(i, shell.SelectionLength);
            shell.ScrollToCaret();
        }

        private void WritePrompt()
        {
            // Starts the prompt on a fresh line unless the box is empty or already ends with a
            // newline.
            if (shell.TextLength > 0 && !shell.Text.EndsWith(Environment.NewLine))
                shell.AppendText(Environment.NewLine);
            shell.AppendText(prompt);
            inputStart = shell.TextLength;
        }

        private void MoveIntoInput()
        {
            if (shell.SelectionStart < inputStart)
                shell.Select(shell.TextLength, 0);
        }

        private void shell_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && !e.Shift)
            {
                e.SuppressKeyPress = true;
                string command = QueryText;
                // Blank commands stay out of history but are still raised as events.
                if (command.Trim().Length > 0)
                    history.Add(command);
                historyIndex = history.Count;
                // The new prompt is written before the event is raised, so QueryText is already
                // empty while handlers run.
                WritePrompt();
                CommandEntered?.Invoke(this, new CommandEnteredEventArgs(command));
            }
            else if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && history.Count > 0)
            {
                e.Handled = true;
                // Clamps to 0..Count-1: with history [a, b] and index 2, Up gives 1 (b), Up again
                // gives 0 (a), a further Up stays at 0, and Down from 1 stays on b.
                historyIndex = Math.Max(0, Math.Min(history.Count - 1, historyIndex + (e.KeyCode == Keys.Up ? -1 : 1)));
                SetContent(history[historyIndex]);
            }
            else if (e.KeyCode == Keys.Back && shell.SelectionLength == 0 && shell.SelectionStart <= inputStart
                || e.KeyCode == Keys.Delete && shell.SelectionStart < inputStart)
            {
                // Backspace at the command's start and Delete inside the transcript are swallowed,
                // so the prompt and earlier lines stay intact.
                e.SuppressKeyPress = true;
            }
        }

        private void shell_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A typed character first moves a caret out of the transcript, so typed text goes into
            // the command.
            MoveIntoInput();
        }
    }
}
