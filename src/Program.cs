/*
 * Entry point: runs the mission window on an STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace il2dover
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(new DynamicMissionForm());
        }
    }
}
