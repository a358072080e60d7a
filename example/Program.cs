using System;
using System.IO;
using System.Windows;
using NovelSPECTGatingActivityNS;

namespace NovelSPECTGatingExample
{
    /// <summary>
    /// Does the workstation's part: creates the gated activity, initialises it, loads the params
    /// saved in Params\, shows its scan widget, and saves the params when the window closes.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            string strParamFolder = Path.Combine(AppContext.BaseDirectory, "Params");
            NovelSPECTGatingActivity activity = new NovelSPECTGatingActivity();
            activity.Init();
            activity.ReadActivityParam(strParamFolder);

            Window window = new Window() { Title = activity.ActivityName, Content = activity.ActivityPanel, Width = 1000, Height = 850 };
            window.Closing += (sender, e) => activity.SaveActivityParam(strParamFolder);
            new Application().Run(window);
        }
    }
}
