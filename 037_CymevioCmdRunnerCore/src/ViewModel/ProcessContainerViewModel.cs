/*
 * Backs the editor for the process definitions stored in one project item. The constructor pulls
 * the main and project services from the provider and uses the item's data as Definition. The view
 * binds to commands that are built on first use, and each command routes to a private method. Most
 * of these methods edit Definition.Items, usually starting from SelectedItem, by way of dialogs,
 * the clipboard or folder scans. Save writes the project item back through the project service,
 * and RunSingleCmd starts the selected definition on its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.CmdRunner.Core.Dialogs;
using System.Diagnostics;
using Cymevio.CmdRunner.Core.Logic;
using Cymevio.CmdRunner.Core.Model;
using Cymevio.CmdRunner.Core.SubModules;
using Cymevio.Common.Framework.Services;
using Cymevio.Framework.Services;
using System.Windows.Controls;

namespace Cymevio.CmdRunner.Core.ViewModel
{
	public class ProcessContainerViewModel:INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		private IFrameworkServiceProvider ifsp = null;
		private ProjectItem pitem = null;
		private IMainService mainService = null;
		private IProjectService ips = null;

		/// <summary>
		/// Used only as the owner window of the find-and-replace dialog.
		/// </summary>
		public Window Owner;
		private object _SelectedItem;
		public object SelectedItem
		{
			get
			{
				return _SelectedItem;
			}
			set
			{
				_SelectedItem = value;
				OnPropertyChanged("SelectedItem");
			}
		}

		private List<Object> _SelectedItems;
		public List<Object> SelectedItems
		{
			get
			{
				return _SelectedItems;
			}
			set
			{
				_SelectedItems = value;
				OnPropertyChanged("SelectedItems");
			}
		}

		/// <summary>
		/// The constructor replaces this empty container with pitem.Data; if that data isn't a
		/// ProcessDefinitionContainer, the as-cast leaves Definition null.
		/// </summary>
		private ProcessDefinitionContainer _Definition = new ProcessDefinitionContainer();
		public ProcessDefinitionContainer Definition
		{
			get
			{
				return _Definition;
			}
			set
			{
				_Definition = value;
			}
		}

		/// <summary>
		/// This bool is copied into each command when the command is first built, so changing the
		/// field later has no effect on existing commands.
		/// </summary>
		private bool _canExecute=true;
		private ICommand _saveCommand;
		public ICommand SaveCommand
		{
			get
			{
				// The command is created on first access and reused afterwards; the lambda decides
				// which method it runs.
				if (_saveCommand == null)
				{
					_saveCommand = new SaveCommand(() =>
					{ this.Save(); }, this._canExecute);
				}

				return _saveCommand;
			}
		}

		private ICommand _runCommand;
		public ICommand RunSingleCommand
		{
			get
			{
				if (_runCommand == null)
				{
					_runCommand = new RunSingleCommand(() =>
					{
						this.RunSingleCmd();
					}, true);
				}

				return _runCommand;
			}
		}

		private ICommand _addProcCommand;
		public ICommand AddProcessCommand
		{
			get
			{
				if (_addProcCommand == null)
				{
					_addProcCommand = new AddProcessCommand(() =>
					{ this.AddProcess(); }, this._canExecute);
				}

				return _addProcCommand;
			}
		}

		private ICommand _copyProcCommand;
		public ICommand CopyProcessCommand
		{
			get
			{
				if (_copyProcCommand == null)
				{
					_copyProcCommand = new CopyProcessCommand(() =>
					{
						this.CopyProcess();
					}, this._canExecute);
				}

				return _copyProcCommand;
			}
		}

		private ICommand _pasteProcCommand;
		public ICommand PasteProcessCommand
		{
			get
			{
				if (_pasteProcCommand == null)
				{
					_pasteProcCommand = new PasteProcessCommand(() =>
					{
						this.PasteProcess();
					}, this._canExecute);
				}

				return _pasteProcCommand;
			}
		}

		private ICommand _editProcCommand;
		public ICommand EditProcessCommand
		{
			get
			{
				if (_editProcCommand == null)
				{
					_editProcCommand = new EditProcessCommand(() =>
					{ this.EditProcess(); }, this._canExecute);
				}

				return _editProcCommand;
			}
		}

		private ICommand _FindReplaceCommand;
		public ICommand FindReplaceProcessCommand
		{
			get
			{
				if (_FindReplaceCommand == null)
				{
					_FindReplaceCommand = new FindReplaceProcess(() =>
					{ this.FindReplacetMethod(); }, _canExecute);

				}

				return _FindReplaceCommand;
			}
		}


		private ICommand _addProcFromFolderCommand;
		public ICommand AddProcessFromFolderCommand
		{
			get
			{
				if (_addProcFromFolderCommand == null)
				{
					// Reuses the AddProcessCommand type; the lambda makes this instance run the
					// folder import instead.
					_addProcFromFolderCommand = new AddProcessCommand(() =>
					{ this.AddFromFolderProcess(); }, this._canExecute);
				}

				return _addProcFromFolderCommand;
			}
		}


		private ICommand _removeProcCommand;
		public ICommand RemoveProcessCommand
		{
			get
			{
				if (_removeProcCommand == null)
				{
					_removeProcCommand = new RemoveProcessCommand(() =>
					{ this.RemvoProcess(); }, this._canExecute);
				}

				return _removeProcCommand;
			}
		}

		private ICommand _moveUpCmd;
		public ICommand MoveUpCommand
		{
			get
			{
				if (_moveUpCmd == null)
				{
					// Reuses the RemoveProcessCommand type, but the lambda moves the selected item
					// up instead of removing it.
					_moveUpCmd = new RemoveProcessCommand(() =>
					{ this.MoveUpCmd(); }, this._canExecute);
				}

				return _moveUpCmd;
			}
		}

		private ICommand _moveDownCmd;
		public ICommand MoveDownCommand
		{
			get
			{
				if (_moveDownCmd == null)
				{
					_moveDownCmd = new RemoveProcessCommand(() =>
					{ this.MoveDownCmd(); }, this._canExecute);
				}

				return _moveDownCmd;
			}
		}

		private void MoveUpCmd()
		{
			int i = this.Definition.Items.IndexOf(this.SelectedItem as ProcessDefinition);
			// The first item or a missing selection (-1) can't move up.
			if (i <= 0) return;
			// Postfix decrement: with i=2, tmp becomes 2 and i becomes 1, so Move(1,2) pushes the
			// upper neighbour down and the selected item lands at index 1.
			int tmp = i--;
			this.Definition.Items.Move(i, tmp);
			// tmp now takes the new index (1 in the example), so the moved item stays selected.
			tmp = i--;
			this.SelectedItem = this.Definition.Items[tmp];
		}

		private void MoveDownCmd()
		{
			int i = this.Definition.Items.IndexOf(this.SelectedItem as ProcessDefinition);
			// Stops on a missing selection or on the last item.
			if (i < 0 || i == this.Definition.Items.Count - 1) return;
			// With i=0 in a list of three, tmp=0 and i=1, so Move(1,0) lifts the lower neighbour
			// to 0 and the selected item ends up at 1.
			int tmp = i++;
			this.Definition.Items.Move(i, tmp);
			tmp = i++;
			this.SelectedItem = this.Definition.Items[tmp];
		}



		private void Save()
		{
			// Definition is the same object as pitem.Data, so edits made in this editor are part
			// of the item that gets serialized and saved under its module name and item name.
			MemoryStream ms = this.pitem.Serialize<ProcessDefinitionContainer>();
			this.ips.SaveFile(this.pitem.ModuleName, this.pitem.Name, ms, null, null);
		}

		private void RunSingleCmd()
		{
			ProcessDefinition pd = this.SelectedItem as ProcessDefinition;
			if (pd == null) return;
			// A one-item container carries the editor's name and error codes, so the executer runs
			// just the selected step with the same error handling.
			ProcessDefinitionContainer pdc = new ProcessDefinitionContainer();
			pdc.Items.Add(pd);
			pdc.Name = this.Definition.Name;
			pdc.ErrorCodes = this.Definition.ErrorCodes;
			ProcessExecuter pe = new ProcessExecuter();
			// The title is the container name plus the current time, e.g. "Build_<time>_".
			pe.Title = pdc.Name + "_"+DateTime.Now.ToString()+"_";
			// The executer is added to the shared executer list before it starts.
			ProcessExecuterContainer.Instance.Items.Add(pe);
			pe.DoStart(pdc);
		}

		private void AddProcess()
		{
			ProcessDefinition pd = new ProcessDefinition();
			// A new definition gets a fresh GUID and is only added if the dialog is confirmed;
			// cancelling discards it.
			pd.Id = Guid.NewGuid().ToString();
			ProcessEditDialog ped = new ProcessEditDialog();
			ped.Init(pd);
			if (ped.ShowDialog() == true)
			{
				this.Definition.Items.Add(pd);
			}
		}

		private void EditProcess()
		{
			ProcessDefinition pd = this.SelectedItem as ProcessDefinition;
			if (pd == null) return;
			
			ProcessEditDialog ped = new ProcessEditDialog();
			ped.Init(pd);
			// The confirmed branch does nothing, so any edit is whatever the dialog applied to pd
			// itself.
			if (ped.ShowDialog() == true)
			{
			
			}
		}

		private void FindReplacetMethod()
		{
			FindAndReplaceDialog ped = new FindAndReplaceDialog();
			ped.Owner = this.Owner;
			if (ped.ShowDialog() == true)
			{
				String argFind = ped.ArgsText.Trim();
				String argTo = ped.ArgsNewText.Trim();
				String procFind = ped.ProcessText.Trim();
				String procTo = ped.ProcessNewText.Trim();
				foreach (ProcessDefinition pd in this.Definition.Items)
				{
					// Both the search text and its replacement must be non-empty after trimming,
					// so text can't be replaced with nothing. The replacement runs over every
					// definition, not just the selected one.
					if (argFind != String.Empty && argTo!=String.Empty)
					{
						pd.Arguments = pd.Arguments.Replace(argFind, argTo);
					}
					if (procFind != String.Empty && procTo != String.Empty)
					{
						pd.Process = pd.Process.Replace(procFind, procTo);
					}
				}
			}
		}

		private void CopyProcess()
		{
			ProcessDefinition pd = this.SelectedItem as ProcessDefinition;
			if (pd == null) return;

			ClipBoardManager<ProcessDefinition>.CopyToClipboard(pd);
		}

		private void PasteProcess()
		{
			ProcessDefinition pd = ClipBoardManager<ProcessDefinition>.GetFromClipboard();
			// When the clipboard holds no definition, nothing is pasted; otherwise the result is
			// appended at the end.
			if (pd == null) return;
			this.Definition.Items.Add(pd);
		}

		private void AddFromFolderProcess()
		{
			ProcessFromFolderDialog pfd = new ProcessFromFolderDialog();
			if (pfd.ShowDialog() == true)
			{
				if(pfd.folderArg != String.Empty)
				{
					// Each file under folderArg, searched recursively with fileext as the pattern,
					// becomes one definition. The file path fills {0} in the arguments template,
					// so "/in {0}" with file a.txt gives "/in a.txt".
					foreach (var f in Directory.GetFiles(pfd.folderArg, pfd.fileext, System.IO.SearchOption.AllDirectories))
					{
						var arg = String.Format(pfd.arguments, f);
						ProcessDefinition pd = new ProcessDefinition();
						pd.Process = pfd.process;
						pd.Arguments = arg;
						this.Definition.Items.Add(pd);
					}
				}


				// This pass is independent of the first: if both folders are set, both run, and
				// here the process template is formatted instead.
				if (pfd.folderProcess != String.Empty)
				{
					foreach (var f in Directory.GetFiles(pfd.folderProcess, pfd.fileext, System.IO.SearchOption.AllDirectories))
					{
						var proc = String.Format(pfd.process, f);
						ProcessDefinition pd = new ProcessDefinition();
						pd.Process = proc;
						pd.Arguments = pfd.arguments;
						this.Definition.Items.Add(pd);
					}
				}
				
			}
		}

		private void RemvoProcess()
		{
			ProcessDefinition pd = this.SelectedItem as ProcessDefinition;
			int i = 0;
			// Finds the index of the selected item; if it isn't in the list, i ends equal to
			// Count.
			foreach (ProcessDefinition itm in this.Definition.Items)
			{
				if (itm == pd) break;
				++i;
			}
			this.Definition.Items.Remove(pd);
			// The item before the removed one gets selected. Removing index 2 of five leaves four
			// and selects index 1; removing index 0 or the last item selects index 0.
			if ((this.Definition.Items.Count>i) && (i>0))
			{				
				this.SelectedItem = this.Definition.Items[i-1];
			}
			else if(this.Definition.Items.Count>0)
			{
				this.SelectedItem = this.Definition.Items[0];
			}
		}

		public ProcessContainerViewModel(IFrameworkServiceProvider ifsp, ProjectItem pitem)
		{
			
			this.ifsp = ifsp;
			this.pitem = pitem;
			// The services are fetched once here, so ifsp must be non-null and able to supply
			// both.
			this.mainService = ifsp.GetService<IMainService>();
			this.ips = ifsp.GetService<IProjectService>();
			this.Definition = (pitem.Data as ProcessDefinitionContainer);
		}
	}
}
