// Stand-in for the host shell framework's command service and registries (not the real framework).
using System;
using System.Collections.Generic;

namespace Devart.Shell
{
    public enum CommandStatus
    {
        Supported
    }

    public delegate void CommandUpdateHandler(ICommand command, ref CommandStatus status, object instance);

    public interface ICommand
    {
        string Name { get; }

        string Group { get; }

        string Text { get; }

        bool Visible { get; set; }

        bool Enabled { get; set; }
    }

    public sealed class Command : ICommand
    {
        internal EventHandler Execute;
        internal CommandUpdateHandler Update;

        internal Command(string name, string group)
        {
            Name = name;
            Group = group;
            Visible = true;
            Enabled = true;
        }

        public string Name { get; private set; }
        public string Group { get; private set; }
        public string Text { get; internal set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }

        /// <summary>Asks the bound update handler for the command's state.</summary>
        internal void Refresh()
        {
            CommandStatus status = CommandStatus.Supported;
            if (Update != null)
                Update(this, ref status, null);
        }
    }

    public sealed class CommandService
    {
        private readonly Dictionary<string, Command> commands = new Dictionary<string, Command>(StringComparer.OrdinalIgnoreCase);

        public ICommand FindCommand(string name, string group)
        {
            return GetCommand(name, group, false);
        }

        /// <summary>Defines commands from a list of name, group and caption triples.</summary>
        public void Define(params string[] table)
        {
            for (int i = 0; i < table.Length; i += 3)
                GetCommand(table[i], table[i + 1], true).Text = table[i + 2];
        }

        public void Bind(string name, string group, EventHandler execute, CommandUpdateHandler update)
        {
            Command command = GetCommand(name, group, true);
            command.Execute = execute;
            command.Update = update;
        }

        /// <summary>Binds each listed command to its module; here a plain stand-in document with the command's caption.</summary>
        public void BindModules(string[] table)
        {
            for (int i = 0; i < table.Length; i += 3)
            {
                string caption = table[i + 2];
                Bind(table[i], table[i + 1], delegate { ServiceManager.GetService<ITextEditorService>().OpenText(caption, "Stand-in for the module: " + caption); }, null);
            }
        }

        public bool InvokeCommand(string name, string group, object argument)
        {
            Command command = GetCommand(name, group, false);
            if (command == null || command.Execute == null)
                return false;
            command.Refresh();
            if (!command.Visible || !command.Enabled)
                return false;
            command.Execute(command, EventArgs.Empty);
            return true;
        }

        private Command GetCommand(string name, string group, bool create)
        {
            Command command;
            string key = group + "/" + name;
            if (!commands.TryGetValue(key, out command) && create)
                commands[key] = command = new Command(name, group);
            return command;
        }
    }

    public static class ShellCommandRegistry
    {
        private static readonly string[] Commands =
        {
            "NewSql", "Standard", "New SQL",
            "NewQuery", "Standard", "New Query",
            "ShowContents", "Help", "Contents"
        };

        public static void Setup()
        {
            ServiceManager.Commands.Define(Commands);
        }

        public static void Register(ShellApplicationBase application)
        {
            ServiceManager.Commands.BindModules(Commands);
        }
    }

    /// <summary>No update service can be reached from here: a check says so and ends.</summary>
    public static class UpdateChecker
    {
        private static bool checkInProgress;

        public static bool IsCheckInProgress()
        {
            return checkInProgress;
        }

        public static void Check()
        {
            checkInProgress = true;
            try
            {
                ServiceManager.Messages.ShowMessage("No update service can be reached from here.");
            }
            finally
            {
                checkInProgress = false;
            }
        }
    }
}
