/*
 * Wraps a parameterless action as a WPF ICommand that is always executable, ignores its parameter,
 * and does nothing when the action is null.
 */
using System;
using System.Windows.Input;

namespace jalsaRen.Core.GUI.WPF
{
	public class Command : ICommand
	{
		private readonly Action onClickAction;

		public Command(Action onClickAction)
		{
			this.onClickAction = onClickAction;
		}

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public void Execute(object parameter)
		{
			onClickAction?.Invoke();
		}

		public event System.EventHandler CanExecuteChanged;
	}
}
