/*
 * Exposes the application's settings as a static Settings property, which hands back the single
 * shared instance held by Settings.Default.
 */
namespace MARS.My
{
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System.ComponentModel.Design;
    using System.Diagnostics;

    [HideModuleName, DebuggerNonUserCode, StandardModule]
    internal sealed class MySettingsProperty
    {
        [HelpKeyword("My.Settings")]
        internal static MARS.Settings Settings
        {
            get
            {
                return MARS.Settings.Default;
            }
        }
    }
}
