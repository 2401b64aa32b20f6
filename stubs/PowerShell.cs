// Stand-in for System.Management.Automation, Windows PowerShell's hosting API,
// which no package served here loads under Mono and net48. PowerShell is a
// script engine and is not rebuilt: these are only the members that
// ORICopyUtility.RunPowerShell calls. They accept the calls and run no script.
using System;
using System.Collections.Generic;
using System.Management.Automation.Runspaces;

namespace System.Management.Automation
{
    public class RunspaceInvoke
    {
        public RunspaceInvoke(Runspace runspace)
        {
        }

        public void Invoke(string script)
        {
        }
    }

    public class PowerShell : IDisposable
    {
        public static PowerShell Create()
        {
            return new PowerShell();
        }

        public PowerShell AddScript(string script)
        {
            return this;
        }

        public void Invoke()
        {
        }

        public void Dispose()
        {
        }
    }
}

namespace System.Management.Automation.Runspaces
{
    public static class RunspaceFactory
    {
        public static Runspace CreateRunspace()
        {
            return new Runspace();
        }
    }

    public class Runspace
    {
        public void Open()
        {
        }

        public void Close()
        {
        }

        public Pipeline CreatePipeline()
        {
            return new Pipeline();
        }
    }

    public class Pipeline
    {
        public List<Command> Commands { get; } = new List<Command>();

        public void Invoke()
        {
        }
    }

    public class Command
    {
        public Command(string command)
        {
        }

        public Dictionary<string, object> Parameters { get; } = new Dictionary<string, object>();
    }
}
