/*
 * Settings derives from ApplicationSettingsBase and keeps one instance, created by the static
 * initializer; Default returns that same object on every call.
 */
namespace MARS
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Configuration;
    using System.Diagnostics;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = new Settings();

        [DebuggerNonUserCode]
        public Settings()
        {
        }

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }
}
