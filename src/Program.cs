/*
 * Runs the trial registration when given no arguments; otherwise passes the first argument to the
 * full registration.
 */
using System;

namespace outlookAttachmentReminder
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length == 0)
                keyRegister.trial();
            else
                keyRegister.full(args[0]);
        }
    }
}
