/*
 * Wraps an Action as a WPF ICommand whose enabled state is set once, when it is constructed. The
 * subclasses add no behavior and differ only by type, each passing its action and flag straight to
 * the base.
 */
using System;
using System.Windows.Input;

namespace Cymevio.CmdRunner.Core.SubModules
{
	/// <summary>
	/// A button command of the command list editor: runs the view model's action; whether it is
	/// enabled is fixed when it is made.
	/// </summary>
	public class ActionCommand : ICommand
	{
		private readonly Action action;
		private readonly bool canExecute;

		public ActionCommand(Action action, bool canExecute)
		{
			this.action = action;
			this.canExecute = canExecute;
		}

		/// <summary>
		/// Handlers are discarded because CanExecute never changes; to enable or disable a button,
		/// a new command object must be made.
		/// </summary>
		public event EventHandler CanExecuteChanged
		{
			add { }
			remove { }
		}

		/// <summary>
		/// Returns the constructor's flag whatever the parameter, so the bound control keeps the
		/// enabled state it first read.
		/// </summary>
		public bool CanExecute(object parameter)
		{
			return canExecute;
		}

		public void Execute(object parameter)
		{
			// The parameter is ignored; a null action throws here, not when the command is
			// constructed.
			action();
		}
	}

	public class SaveCommand : ActionCommand
	{
		public SaveCommand(Action action, bool canExecute) : base(action, canExecute) { }
	}

	public class RunSingleCommand : ActionCommand
	{
		public RunSingleCommand(Action action, bool canExecute) : base(action, canExecute) { }
	}

	public class AddProcessCommand : ActionCommand
	{
		public AddProcessCommand(Action action, bool canExecute) : base(action, canExecute) { }
	}

	public class CopyProcessCommand : ActionCommand
	{
		public CopyProcessCommand(Action action, bool canExecute) : base(action, canExecute) { }
	}

	public class PasteProcessCommand : ActionCommand
	{
		public PasteProcessCommand(Action action, bool canExecute) : base(action, canExecute) { }
	}

	public class EditProcessCommand : ActionCommand
	{
		public EditProcessCommand(Action action, bool canExecute) : base(action, canExecute) { }
	}

	public class FindReplaceProcess : ActionCommand
	{
		public FindReplaceProcess(Action action, bool canExecute) : base(action, canExecute) { }
	}

	public class RemoveProcessCommand : ActionCommand
	{
		public RemoveProcessCommand(Action action, bool canExecute) : base(action, canExecute) { }
	}
}
