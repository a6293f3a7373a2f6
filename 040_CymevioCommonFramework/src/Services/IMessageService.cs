/*
 * Shows error, info, warning and question dialogs; error dialogs may carry an exception and a WPF
 * parent Window.
 */
using Cymevio.Common.Framework.Data;
using System;
using System.Windows;

namespace Cymevio.Common.Framework.Services
{
    public interface IMessageService
    {
        void ShowErrorDialog(string msg);

        void ShowErrorDialog(Exception exp);

        void ShowErrorDialog(string msg, Exception exp);

        void ShowErrorDialog(Window parent, string msg, Exception exp);

        void ShowInfoDialog(string msg);

        void ShowWarningDialog(string msg);

        /// <summary>
        /// The answer comes back as NMessageBoxResult.
        /// </summary>
        NMessageBoxResult ShowQuestionDialog(string msg);
    }
}
