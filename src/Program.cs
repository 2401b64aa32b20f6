/*
 * Runs ORICopyUtility as main form on an STA message loop.
 */
using System;
using System.Windows.Forms;

namespace UCR_to_IBR
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new ORICopyUtility());
        }
    }
}
