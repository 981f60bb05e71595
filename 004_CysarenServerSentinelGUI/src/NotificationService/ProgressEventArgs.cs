/*
 * Live progress payload. The raiser keeps the instance and changes Value, Maximum, Description or
 * Hint, each of which raises PropertyChanged only on a real change, and finally calls Complete to
 * raise Completed. Header, Delay and CancelAction are fixed at construction.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cysaren.ServerSentinel.GUI.NotificationService {
	public class ProgressEventArgs : NotificationBaseEventArgs, INotifyPropertyChanged {
		private double mMaximum;
		private double mValue;
		private string mDescription;
		private string mHint;

		public event EventHandler Completed;

		public Action CancelAction { get; private set; }

		public void Complete() {
			if (Completed != null) {
				Completed(this, EventArgs.Empty);
			}
		}

		public int Delay { get; private set; }

		public string Description {
			get { return mDescription; }
			set {
				// Null or empty descriptions are ignored, so the last non-empty text stays and a
				// description can never be cleared.
				if (string.IsNullOrEmpty(value)) return;
				if (Equals(mDescription, value)) return;
				mDescription = value;
				RaisePropertyChanged();
			}
		}

		public string Header { get; private set; }

		public string Hint {
			get { return mHint; }
			set {
				if (Equals(mHint, value)) return;
				mHint = value;
				RaisePropertyChanged();
			}
		}

		public double Maximum {
			get { return mMaximum; }
			set {
				// Equals on boxed doubles treats NaN as equal to NaN, so assigning NaN twice in a
				// row raises nothing the second time.
				if (Equals(mMaximum, value)) return;
				mMaximum = value;
				RaisePropertyChanged();
			}
		}

		public double Value {
			get { return mValue; }
			set {
				if (Equals(mValue, value)) return;
				mValue = value;
				RaisePropertyChanged();
			}
		}

		public ProgressEventArgs(string pHeader, Action pCancelAction = null) {
			Header = pHeader;
			CancelAction = pCancelAction;
		}

		public ProgressEventArgs(string pHeader, int pDelay, Action pCancelAction = null)
			: this(pHeader, pCancelAction) {
			Delay = pDelay;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// CallerMemberName fills in the calling property's name, which NotificationBehavior
		/// compares against.
		/// </summary>
		private void RaisePropertyChanged([CallerMemberName] string pPropertyName = null) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(pPropertyName));
			}
		}
	}
}
