/*
 * A WPF progress dialog that moves a MetroProgressBar and appends status lines to a log box, with
 * optional OK and Cancel buttons. Four of the constructors pass to Init, which loads the XAML,
 * makes the window its own DataContext, sets the owner, stores the progress service and starts the
 * bar at 5 with the title logged. Step, StepContinue and StepValue each set the bar through the
 * application dispatcher and then log their message. Cancel asks the user first, then cancels the
 * service and closes through CloseDialog.
 */
namespace Cymevio.Common.Framework.Dialogs;

using MahApps.Metro.Controls;
using Cymevio.Common.Framework.Services;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

public partial class ProgressBarWindow : Window
{
    /// <summary>
    /// Starts at 5, the same value Init first gives the bar.
    /// </summary>
    public double PBValue { get; set; } = 5f;


    private IProgressService ips;
    /// <summary>
    /// Set to true by CanClose and CloseDialog.
    /// </summary>
    private bool allowClose = false;

    /// <summary>
    /// Sets no DataContext, owner or service, so a later Cancel click only closes the window.
    /// </summary>
    public ProgressBarWindow()
    {
        InitializeComponent();

        // Clears any application-wide cursor override, such as a wait cursor, so the dialog shows
        // the normal cursor.
        Mouse.OverrideCursor = null;
    }

    public ProgressBarWindow(string title, IProgressService ips, bool showOKButton, bool showCancelButton)
    {
        Init(null, title, ips, showOKButton, showCancelButton);
    }

    public ProgressBarWindow(Window parent, string title, IProgressService ips, bool showOKButton, bool showCancelButton)
    {
        Init(parent, title, ips, showOKButton, showCancelButton);
    }

    public ProgressBarWindow(string title, IProgressService ips)
    {
        Init(null, title, ips, false, false);
    }

    public ProgressBarWindow(Window parent, string title, IProgressService ips)
    {
        Init(parent, title, ips, false, false);
    }

    /// <summary>
    /// EnableButtons
    /// </summary>
    public void EnableButtons(bool enableOKButton, bool enableCancelButton)
    {
        btnOK.IsEnabled = enableOKButton;
        btnCancel.IsEnabled = enableCancelButton;
    }


    /// <summary>
    /// Init
    /// </summary>
    private void Init(Window parent, string title, IProgressService ips, bool showOKButton, bool showCancelButton)
    {
        InitializeComponent();

        Mouse.OverrideCursor = null;

        DataContext = this;

        if (parent != null)
        {
            this.Owner = parent;
        }

        // Because the title is passed as the message, a non-empty title also becomes the first log
        // line.
        StepContinue(5, title);
        this.Title = title;

        this.ips = ips;
        btnCancel.Visibility = showCancelButton ? Visibility.Visible : Visibility.Collapsed;
        btnOK.Visibility = showOKButton ? Visibility.Visible : Visibility.Collapsed;

        if (ips == null)
        {
            // Without a service the user cannot cancel until CanClose enables the button again.
            btnCancel.IsEnabled = false;
        }
    }


    /// <summary>
    /// CanClose
    /// </summary>
    public void CanClose()
    {
        allowClose = true;
        btnCancel.IsEnabled = true;
    }

    /// <summary>
    /// Step
    /// </summary>
    public void Step(int step, string msg)
    {
        UpdateProgressBarContent(this.progressBar, step);
        Message(msg);
    }

    /// <summary>
    /// StepContinue
    /// </summary>
    public void StepContinue(int step, string msg)
    {
        // For example, 150 first resets the bar to 0 and then sets 150, which the bar's range
        // coercion limits.
        if (step > 100)
            UpdateProgressBarContent(this.progressBar, 0);

        UpdateProgressBarContent(this.progressBar, step);
        Message(msg);
    }

    /// <summary>
    /// StepValue
    /// </summary>
    public void StepValue(int step, string msg)
    {
        UpdateProgressBarContent(this.progressBar, step);
        Message(msg);
    }

    /// <summary>
    /// Message
    /// </summary>
    public void Message(string msg)
    {
        // Only the empty string is skipped; null is appended as a blank line.
        if (msg != string.Empty)
        {
            rtbLog.AppendText(msg + Environment.NewLine);
        }
    }

    /// <summary>
    /// btnCancel_Click
    /// </summary>
    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
        // On No nothing happens and the work goes on.
        if (MessageBox.Show(this, "Do you really want to cancel?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
        {
            ips?.Cancel();
            CloseDialog();
        }
    }

    /// <summary>
    /// CloseDialog
    /// </summary>
    public void CloseDialog()
    {
        allowClose = true;
        this.Close();
    }

    /// <summary>
    /// btnOK_Click
    /// </summary>
    private void btnOK_Click(object sender, RoutedEventArgs e)
    {
        this.Close();
    }

    /// <summary>
    /// UpdateProgressBarContent
    /// </summary>
    public void UpdateProgressBarContent(MahApps.Metro.Controls.MetroProgressBar pb, double value)
    {
        Dispatcher dispatcher = Application.Current.Dispatcher;
        // Invoke is synchronous and runs on the application dispatcher, so worker threads can call
        // this but wait until the value has been set.
        dispatcher.Invoke(new UpdateProgressBarDelegate(pb.SetValue), DispatcherPriority.Background, MetroProgressBar.ValueProperty, value);
    }

    /// <summary>
    /// Matches DependencyObject.SetValue, so the double is passed boxed as object.
    /// </summary>
    private delegate void UpdateProgressBarDelegate(System.Windows.DependencyProperty dp, Object value);
}
