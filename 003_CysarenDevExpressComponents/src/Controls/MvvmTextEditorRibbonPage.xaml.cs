/*
 * A DevExpress ribbon page that exposes IsFilePageGroupVisible, derived from two attached
 * button-visibility properties read on the page itself. The constructor subscribes to changes of
 * both properties through dependency property descriptors, and each change raises PropertyChanged
 * so bindings re-read the derived value. Dispose removes both subscriptions.
 */
using DevExpress.Xpf.Ribbon;
using System;
using System.ComponentModel;
using Cysaren.UI.Controls.MvvmTextEditor;
namespace Cysaren.DevExpressComponents.Controls
{
    public partial class MvvmTextEditorRibbonPage : RibbonPage, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Both descriptors are kept so Dispose can detach the handler from the same descriptors it
        /// was added to.
        /// </summary>
        private DependencyPropertyDescriptor isOpenButtonVisibleDescriptor;
        private DependencyPropertyDescriptor isSaveButtonVisibleDescriptor;
        private bool disposed;

        public MvvmTextEditorRibbonPage()
        {
            InitializeComponent();
            isOpenButtonVisibleDescriptor = DependencyPropertyDescriptor.FromProperty(Properties.IsOpenButtonVisibleProperty, typeof(MvvmTextEditorRibbonPage));
            // Either button's visibility changing can flip IsFilePageGroupVisible, so both
            // properties share one handler.
            isOpenButtonVisibleDescriptor.AddValueChanged(this, OnButtonVisibilityChanged);
            isSaveButtonVisibleDescriptor = DependencyPropertyDescriptor.FromProperty(Properties.IsSaveButtonVisibleProperty, typeof(MvvmTextEditorRibbonPage));
            isSaveButtonVisibleDescriptor.AddValueChanged(this, OnButtonVisibilityChanged);
        }

        ~MvvmTextEditorRibbonPage()
        {
            // The finalizer path passes false, so the descriptors are not touched here.
            Dispose(false);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsFilePageGroupVisible
        {
            get
            {
                // With open hidden and save shown, this is true; only when both are false does the
                // group report hidden.
                return Properties.GetIsOpenButtonVisible(this) || Properties.GetIsSaveButtonVisible(this);
            }
        }

        private void OnPropertyChanged(string propertyName = "")
        {
            bool flag = this.PropertyChanged != null;
            if (flag)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void OnButtonVisibilityChanged(object sender, EventArgs e)
        {
            // The string must match the property name exactly, or bindings on
            // IsFilePageGroupVisible will not refresh.
            OnPropertyChanged("IsFilePageGroupVisible");
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            bool flag = !this.disposed;
            if (flag)
            {
                bool flag2 = disposing;
                if (flag2)
                {
                    // The new delegate equals the one added, since both have the same target and
                    // method, so removal succeeds.
                    this.isOpenButtonVisibleDescriptor.RemoveValueChanged(this, new EventHandler(this.OnButtonVisibilityChanged));
                    this.isSaveButtonVisibleDescriptor.RemoveValueChanged(this, new EventHandler(this.OnButtonVisibilityChanged));
                }
                // Setting the flag makes any later Dispose call do nothing.
                this.disposed = true;
            }
        }
    }
}
