/*
 * Enumerates the possible sources of a save event, as three plain named values.
 */
using mshtml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Business.Editing.Controls
{
    public enum SaveEventSource
    {
        Save,
        SaveAs,
        Underfined
    }
}
