/*
 * Startup runs three subcommands in the order added: models first, then views, then controllers.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace CyviDor
{
    public class StartupCommand : MacroCommand
    {
        public StartupCommand()
        {
        }

        override protected void InitializeMacroCommand()
        {
            AddSubCommand(typeof(ModelsInitializeCommand));
            AddSubCommand(typeof(ViewsInitializeCommand));
            AddSubCommand(typeof(ControllersInitializeCommand));
        }
    }
}
