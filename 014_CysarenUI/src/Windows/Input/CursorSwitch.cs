namespace Cysaren.UI.Windows.Input
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// Предоставляет методы для установки курсора.
    /// </summary>
    public class CursorSwitch : IDisposable
    {
        /// <summary>
        /// Текущий курсор.
        /// </summary>
        private readonly Cursor _currentCurcor;
        /// <summary>
        /// Признак того, был ли объект освобожден.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="CursorSwitch"/> с параметрами по умолчанию.
        /// </summary>
        public CursorSwitch()
            : this(Cursors.Wait)
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="CursorSwitch"/> с параметрами по умолчанию.
        /// </summary>
        /// <param name="pCursorToSet">Устанавливаемый курсор.</param>
        public CursorSwitch(Cursor pCursorToSet)
        {
            // Saves the previous override, which may be null, so nested switches must be disposed
            // in reverse order to restore each cursor.
            this._currentCurcor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = pCursorToSet;
        }

        /// <summary>
        /// Очищает ресурсы.
        /// </summary>
        ~CursorSwitch()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Выполняет определяемые приложением задачи, связанные с удалением, высвобождением или сбросом неуправляемых ресурсов.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // After an explicit Dispose the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Освобождает неуправляемые и, при необходимости, управляемые ресурсы.
        /// </summary>
        /// <param name="disposing"><c>True</c>, чтобы освободить управляемые и неуправляемые ресурсы; <c>False</c>, чтобы освободить только неуправляемые ресурсы.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose is a no-op, so a later switch's cursor is not overwritten.
            if (this._disposed)
            {
                return;
            }

            // Only explicit Dispose restores the cursor; an instance reached only by the finalizer
            // leaves the override set.
            if (disposing)
            {
                Mouse.OverrideCursor = _currentCurcor;
            }
          
            this._disposed = true;
        }
    }
}
