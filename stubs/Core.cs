// Stand-in for the core program that the launcher starts, which this project does not ship.
// It opens one window whose title is its current working folder; closing the window ends it.
using System;
using System.Windows.Forms;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        Application.Run(new Form { Text = Environment.CurrentDirectory });
    }
}
