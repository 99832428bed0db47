/*
 * Runs the ShakeDetectionSystem form's message loop on a single-threaded apartment thread.
 */
using System;
using System.Windows.Forms;

namespace CS_ShakeDetectionSystem
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new ShakeDetectionSystem());
        }
    }
}
