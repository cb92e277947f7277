using System;
using System.Windows;
using EvsaNo;

namespace Example
{
    /// <summary>
    /// Shows one GradientControl in a window.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            new Application().Run(new Window() { Title = "GradientControl", Content = new GradientControl() });
        }
    }
}
