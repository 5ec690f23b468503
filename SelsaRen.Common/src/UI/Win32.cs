using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace WinNative
{
    /// <summary>Timer and drawing helpers that the windows use (portable: no platform calls).</summary>
    public static class NativeMethods
    {
        /// <summary>Ticks per second of <see cref="QueryPerformanceCounter"/>.</summary>
        public static bool QueryPerformanceFrequency(out long frequency)
        {
            frequency = Stopwatch.Frequency;
            return true;
        }

        public static bool QueryPerformanceCounter(out long count)
        {
            count = Stopwatch.GetTimestamp();
            return true;
        }

        /// <summary>Stops a control from laying out and painting its children while many of them change.</summary>
        public static void SuspendDrawing(Control control)
        {
            control.SuspendLayout();
        }

        /// <summary>Lays out and repaints a control after <see cref="SuspendDrawing"/>.</summary>
        public static void ResumeDrawing(Control control)
        {
            control.ResumeLayout(true);
            control.Invalidate(true);
        }
    }
}

namespace SelsaRen.Common.Win32
{
    /// <summary>User account control: the shield that marks an action that needs elevated rights.</summary>
    public static class UAC
    {
        public static Icon GetShieldIcon() => SystemIcons.Shield;
    }
}
