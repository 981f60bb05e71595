using System.Windows;

namespace Cysaren.DevExpressComponents.Controls
{
    /// <summary>
    /// Attached properties of <see cref="MvvmTextEditorRibbonPage"/>: whether its Open and Save
    /// buttons are shown. The page hides its file group when both are false.
    /// </summary>
    public static class Properties
    {
        #region Attached Property `IsOpenButtonVisible`

        /// <summary>
        /// Whether the Open button is shown; true by default.
        /// </summary>
        public static readonly DependencyProperty IsOpenButtonVisibleProperty = DependencyProperty.RegisterAttached(
            "IsOpenButtonVisible",
            typeof(bool),
            typeof(Properties),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits)
        );

        public static bool GetIsOpenButtonVisible(DependencyObject pDependencyObject)
        {
            return (bool)pDependencyObject.GetValue(IsOpenButtonVisibleProperty);
        }

        public static void SetIsOpenButtonVisible(DependencyObject pDependencyObject, bool pValue)
        {
            pDependencyObject.SetValue(IsOpenButtonVisibleProperty, pValue);
        }

        #endregion Attached Property `IsOpenButtonVisible`

        #region Attached Property `IsSaveButtonVisible`

        /// <summary>
        /// Whether the Save button is shown; true by default.
        /// </summary>
        public static readonly DependencyProperty IsSaveButtonVisibleProperty = DependencyProperty.RegisterAttached(
            "IsSaveButtonVisible",
            typeof(bool),
            typeof(Properties),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits)
        );

        public static bool GetIsSaveButtonVisible(DependencyObject pDependencyObject)
        {
            return (bool)pDependencyObject.GetValue(IsSaveButtonVisibleProperty);
        }

        public static void SetIsSaveButtonVisible(DependencyObject pDependencyObject, bool pValue)
        {
            pDependencyObject.SetValue(IsSaveButtonVisibleProperty, pValue);
        }

        #endregion Attached Property `IsSaveButtonVisible`
    }
}
