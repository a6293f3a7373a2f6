/*
 * Answers the application, service-provider, message and configuration interfaces with a single
 * object. GetService hands back this same object cast to the requested interface, so callers reach
 * the dialogs and settings through it. Licensing queries return constants, several application
 * members throw NotSupportedException, and configuration reads echo their key. The message methods
 * show WinForms or WPF boxes and use mainFrame as the owner window.
 */
using System;
using System.Windows.Forms;
using Cymevio.Business.Logic;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Framework.Query;
using Cymevio.Common.Framework.Dialogs;
using System.Collections.Generic;
using Cymevio.Common.Framework.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Business.Logic
{
    public class ApplicationManager : IApplicationService, IFrameworkServiceProvider, IMessageService, IConfigService
    {
        /// <summary>
        /// Owner window for the WinForms-based dialogs below; it stays null until the host assigns
        /// it.
        /// </summary>
        public Form mainFrame = null;
        private ProjectManager biprojManager = null;
        public ProjectManager ProjectManager
        {
            get
            {
                return this.biprojManager;
            }
            set
            {
                biprojManager = value;
            }
        }



        public bool UseMobileView => true;


        #region IApplicationService Members

        /// <summary>
        /// This member, MainForm, ActivateSoftware, WorkSpace, SharedPath and IsFreemium all throw
        /// NotSupportedException when called on this class.
        /// </summary>
        public DatabaseProvider GetDbProvider(string connName)
        {
            throw new NotSupportedException();
        }

        public Form MainForm
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public void ActivateSoftware()
        {
            throw new NotSupportedException();
        }

        public bool CheckFreeVersion()
        {
            return false;
        }

        public string FormatDataViewTitle(string name)
        {
            return name; 
        }

        public bool IsDemoVersion
        {
            get { return false; }
        }

        public bool IsEnterpriseLicense
        {
            get { return false; }
        }

        public string ProductName
        {
            get
            {
                return "";
            }
        }

        public bool TrialExpired()
        {
            return false;
        }

        public string WorkSpace
        {
            get { throw new NotSupportedException(); }
        }

        public string SharedPath
        {
            get { throw new NotSupportedException(); }
        }

        #endregion

        #region IFrameworkServiceProvider Members

        /// <summary>
        /// Every branch returns this cast with "as". The result is therefore this object whenever
        /// it implements T, and null otherwise; the two type checks do not change the outcome.
        /// </summary>
        public T GetService<T>() where T : class
        {
            if (typeof(T) == typeof(IMessageService))
            {
                return this as T;
            }
            if (typeof(T) == typeof(IApplicationService))
            {
                return this as T;
            }

            return this as T;
        }

        /// <summary>
        /// Returns a new, empty dictionary on each call, so changes a caller makes are not kept.
        /// </summary>
        public Dictionary<string, string> GetSettings()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            return dict;
        }

        /// <summary>
        /// Creates a fresh default T on every call. Activator.CreateInstance&lt;T&gt; throws
        /// MissingMethodException if T has no public parameterless constructor.
        /// </summary>
        public T GetSettings<T>() where T : class
        {
            return Activator.CreateInstance<T>();
        }

        public string GetTemplatePath(QueryType qtype, string dboName)
        {
            return String.Empty;
        }

        public DatabaseProvider Provider
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Always reports a commercial licence, while the demo, enterprise, trial and free-version
        /// checks all answer false.
        /// </summary>
        public NLicenseStatus AppLicense
        {
            get
            {
                return NLicenseStatus.Commercial;
            }
        }

        public bool IsFreemium
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        #region IMessageService Members

        /// <summary>
        /// Wraps the text in a new Exception so ErrorMessageBox receives an exception object; the
        /// same text is also passed as the message.
        /// </summary>
        public void ShowErrorDialog(string msg)
        {
            ErrorMessageBox.Show(mainFrame, null, new Exception(msg), msg);
        }

        public void ShowErrorDialog(string msg, Exception exp)
        {
            ErrorMessageBox.Show(mainFrame,  null, exp, msg);
        }

        /// <summary>
        /// Uses the exception's own Message as the dialog text, so a null exp raises
        /// NullReferenceException before any dialog appears.
        /// </summary>
        public void ShowErrorDialog(Exception exp)
        {
            ErrorMessageBox.Show(mainFrame, null, exp, exp.Message);
        }

        public void ShowInfoDialog(string msg)
        {
            DevComponents.DotNetBar.MessageBoxEx.Show((IWin32Window)mainFrame, msg, "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public NMessageBoxResult ShowQuestionDialog(string msg)
        {
            // Uses the WPF MessageBox with no owner, captioned with ProductName, which is empty
            // here. MessageBoxHelper maps the Yes/No result to NMessageBoxResult.
            System.Windows.MessageBoxResult mbr = System.Windows.MessageBox.Show(msg, this.ProductName, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question);

            return MessageBoxHelper.GetNMessageBoxResult(mbr);
        }

        public void ShowWarningDialog(string msg)
        {
            WarningMessageBox.Show(mainFrame, msg, string.Empty);
        }

        public void ShowWarningDialog(string msg, string reason)
        {
            WarningMessageBox.Show(this.mainFrame, msg, reason);
        }

        /// <summary>
        /// Shows msg as the text and the exception message as the caption, owned by the given WPF
        /// window.
        /// </summary>
        public void ShowErrorDialog(System.Windows.Window parent, string msg, Exception exp)
        {
            System.Windows.MessageBox.Show(parent, msg, exp.Message);
        }

        #endregion

        #region IConfigService Members

        public virtual void SetValue(string key, string value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns the key itself, so every lookup yields the name that was asked for.
        /// </summary>
        public virtual string GetValue(string key)
        {
            return key;
        }

       

        #endregion



    }
}
