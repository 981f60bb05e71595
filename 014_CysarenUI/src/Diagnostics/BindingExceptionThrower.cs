namespace Cysaren.UI.Diagnostics
{
    // ReSharper disable once UnusedMember.Global
    public static class BindingExceptionThrower
    {
        // Private Fields

        private static BindingErrorListener listener;

        // Public Methods

        // ReSharper disable once UnusedMember.Global
        public static void Attach()
        {
            // Calling Attach twice replaces the field without disposing the first listener, which
            // stays registered and keeps throwing.
            listener = new BindingErrorListener();
            listener.Error += BindingErrorListener_Error;
        }

        // ReSharper disable once UnusedMember.Global
        public static void Detach()
        {
            // Detach expects a prior Attach; with no listener the field is null here.
            listener.Error -= BindingErrorListener_Error;
            listener.Dispose();
            listener = null;
        }

        // Properties

        // ReSharper disable once UnusedMember.Global
        public static bool IsAttached
        {
            get { return listener != null; }
        }

        // Event Handlers

        private static void BindingErrorListener_Error(object sender, BindingErrorEventArgs e)
        {
            // The throw happens on whatever thread WPF is tracing from, inside the binding engine,
            // so it surfaces where the failing binding is evaluated.
            throw new BindingException(e.Error);
        }
    }
}
