// Stand-in: Windows toast notifications (Microsoft.Toolkit.Uwp.Notifications), which need Windows.
// Show() writes the toast's text to standard output and to the program's log. No toast is ever
// clicked here, so OnActivated is never raised.
using System;
using System.Collections.Generic;

namespace Microsoft.Toolkit.Uwp.Notifications
{
    public enum AdaptiveTextStyle { Default, Caption, Body, Base, Subtitle, Title, Subheader, Header }

    public class ToastNotificationActivatedEventArgsCompat : EventArgs
    {
        public string Argument { get; set; } = "";
    }

    public static class ToastNotificationManagerCompat
    {
        public static event Action<ToastNotificationActivatedEventArgsCompat>? OnActivated;
    }

    public class ToastContentBuilder
    {
        private static readonly log4net.ILog LogThis = log4net.LogManager.GetLogger(typeof(ToastContentBuilder));
        private readonly List<string> _arguments = new();
        private readonly List<string> _lines = new();

        public ToastContentBuilder AddArgument(string key, string value)
        {
            _arguments.Add(key + "=" + value);
            return this;
        }

        public ToastContentBuilder AddArgument(string key, int value) => AddArgument(key, value.ToString());

        public ToastContentBuilder AddText(string text, AdaptiveTextStyle? hintStyle = null)
        {
            _lines.Add(text);
            return this;
        }

        public void Show()
        {
            string toast = "Toast: " + string.Join(" | ", _lines) + " [" + string.Join(";", _arguments) + "]";
            Console.WriteLine(toast);
            LogThis.Info(toast);
        }
    }
}
