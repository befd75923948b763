/*
 * Starts the core executable beside this program, reports a missing file or failed start in an
 * error dialog, then waits for that process to exit.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

internal static class Program
{
    private const string Title = "CriaTank Flash Launcher";
    private const string CoreName = "CriaTankFlashLauncher.Core.exe";

    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        var baseDir = AppDomain.CurrentDomain.BaseDirectory;
        var target = Path.Combine(baseDir, CoreName);
        // A missing file ends the program after the dialog, before any start is tried.
        if (!File.Exists(target))
        {
            MessageBox.Show("Arquivo " + CoreName + " nao encontrado.",
                Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        Process process;
        try
        {
            var psi = new ProcessStartInfo();
            psi.FileName = target;
            psi.WorkingDirectory = baseDir;
            psi.UseShellExecute = true;
            process = Process.Start(psi);
        }
        catch (Exception ex)
        {
            MessageBox.Show("Nao foi possivel iniciar o launcher original.\r\n" + ex.Message,
                Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        // Process.Start returns null when the shell starts no new process, leaving nothing to wait
        // for.
        if (process == null)
        {
            return;
        }

        try
        {
            // Errors while waiting are ignored; Main then returns.
            process.WaitForExit();
        }
        catch { }
    }
}
