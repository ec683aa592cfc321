/*
 * Base for grid-page view models that keeps validation messages per property name and exposes them
 * through IDataErrorInfo. Subclasses call AddError and RemoveError. Each call raises change
 * notifications for HasError and for the named property, so bindings re-read the indexer. It then
 * rebuilds ErrorItems from the first message of each failing property.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Caltevex.Bmt.BMTool.ViewModels.Home.Details;

namespace Caltevex.Bmt.BMTool.ViewModels
{
	public abstract class BMTViewModel : GridPageViewModelBase, IDataErrorInfo
	{
		/// <summary>
		/// Maps a property name to its messages in the order they were added. A key is dropped as
		/// soon as its list empties, so a key that is present always has at least one message.
		/// </summary>
		private Dictionary<string, List<string>> _errors = new Dictionary<string, List<string>>();

		#region IDataErrorInfo メンバ

		public string Error => null;

		public string this[string columnName]
		{
			// Only a property's first message is reported. A name with no entry yields null, which
			// means no error.
			get { return _errors.ContainsKey(columnName) ? _errors[columnName].FirstOrDefault() : null; }
		}

		private ObservableCollection<string> _ErrorItems = new ObservableCollection<string>();

		public ObservableCollection<string> ErrorItems
		{
			get
			{
				return _ErrorItems;
			}
			set
			{
				if (_ErrorItems == value)
					return;
				_ErrorItems = value;
				RaisePropertyChanged("ErrorItems");
			}
		}

		#endregion

		protected BMTViewModel()
		{
		}

		protected void AddError(string propertyName, string error)
		{
			if (_errors.ContainsKey(propertyName))
			{
				_errors[propertyName].Add(error);
			}
			else
			{
				_errors.Add(propertyName, new List<string> { error });
			}

			RaisePropertyChanged("HasError");
			RaisePropertyChanged(propertyName);
			UpdateErrorItems();
		}

		protected void RemoveError(string propertyName, string error)
		{
			if (_errors.ContainsKey(propertyName) && _errors[propertyName].Contains(error))
			{
				// Removes every copy, since AddError does not skip duplicates.
				_errors[propertyName].RemoveAll(e => e == error);

				if (!_errors[propertyName].Any()) _errors.Remove(propertyName);
			}

			RaisePropertyChanged("HasError");
			RaisePropertyChanged(propertyName);
			UpdateErrorItems();
		}

		private void UpdateErrorItems()
		{
			ErrorItems.Clear();
			// Takes each property's first message and keeps one per distinct text, so when two
			// properties lead with the same message it is listed once.
			_errors.Select(e => e.Value.FirstOrDefault()).GroupBy(e => e).Select(e => e.Key).ToList().ForEach(e => ErrorItems.Add(e));
		}
	}
}
