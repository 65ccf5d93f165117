/*
 * Reports BitLocker drive status by running manage-bde through cmd and printing its output. When
 * the process lacks the Administrator role, it instead relaunches itself through a UAC elevation
 * prompt with the same arguments and exits.
 */
using System;
using System.Diagnostics;
using System.Security.Principal;

class Program
{
    static void Main(string[] args)
    {
        // Setting this policy before reading CurrentPrincipal makes that principal a
        // WindowsPrincipal, so the cast below succeeds.
        System.Threading.Thread.
            GetDomain().SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
        if (!((WindowsPrincipal)System.Threading.Thread.
            CurrentPrincipal).IsInRole(WindowsBuiltInRole.Administrator))
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.WorkingDirectory = Environment.CurrentDirectory;
            startInfo.FileName = Process.GetCurrentProcess().MainModule.FileName;
            // The RunAs verb asks for elevation, and verbs only take effect when UseShellExecute
            // is true.
            startInfo.Verb = "RunAs";
            startInfo.UseShellExecute = true;
            if (args.Length >= 1)
            {
                startInfo.Arguments = String.Join(" ", args);
            }
            try
            {
                Process.Start(startInfo);
            }
            // 1223 (ERROR_CANCELLED): the user declined the elevation prompt.
            catch (System.ComponentModel.Win32Exception e) when (e.NativeErrorCode == 1223)
            {
            }
            return;
        }
        ProcessStartInfo start_cmd = new ProcessStartInfo();
        start_cmd.FileName = "cmd";
        start_cmd.Arguments = @"/c manage-bde -status";
        start_cmd.CreateNoWindow = true;
        start_cmd.UseShellExecute = false;
        start_cmd.RedirectStandardOutput = true;
        Process cmd = Process.Start(start_cmd);
        // Reading all output before WaitForExit keeps the child from blocking on a full output
        // pipe.
        string resout = cmd.StandardOutput.ReadToEnd();
        cmd.WaitForExit();
        cmd.Close();
        System.Console.WriteLine(resout);
        // Waiting for Enter keeps the console open so the status can be read.
        System.Console.ReadLine();
        
    }
}
