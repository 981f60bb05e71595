/*
 * Provides routed commands that let DevExpress grids collapse or expand all groups or tree nodes,
 * copy rows to the clipboard as text, export to a user-chosen file, and print. The static
 * constructor creates the commands and registers class-wide bindings on GridControl, so any grid
 * handles them once a command reaches it. Each binding casts the sender to GridControl and routes
 * to a Can check and an action method. Copy, export and print work only with a TableView, and all
 * three follow the same rule: two or more selected rows limit output to the selection. Export
 * builds a save dialog's filter list from FilterMap and maps the chosen filter back to a format
 * for ExportToFile.
 */
namespace Cysaren.DevExpressComponents.Commands
{
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Printing;
    using DevExpress.XtraPrinting;
    using Cysaren.ExtensionMethods;
    using Jam.IO;

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Input;

    using Win32 = Microsoft.Win32;

    public static class GridCommands
    {
        /// <summary>
        /// Links each export format to the file filter shown in the save dialog. Export looks
        /// formats up with the indexer, so a requested format missing from this map throws
        /// KeyNotFoundException.
        /// </summary>
        private static readonly IDictionary<GridExportFormats, FileFilters> FilterMap = new Dictionary<GridExportFormats, FileFilters>
        {
            { GridExportFormats.CSV, FileFilters.CSV },
            { GridExportFormats.HTML, FileFilters.HTML },
            { GridExportFormats.MHT, FileFilters.MHT },
            { GridExportFormats.PDF, FileFilters.PDF },
            { GridExportFormats.RTF, FileFilters.RTF },
            { GridExportFormats.TXT, FileFilters.TXT },
            { GridExportFormats.XLS, FileFilters.XLS },
            { GridExportFormats.XLSX, FileFilters.XLSX },
            { GridExportFormats.XPS, FileFilters.XPS },
            { GridExportFormats.BMP, FileFilters.BMP },
            { GridExportFormats.EMF, FileFilters.EMF },
            { GridExportFormats.GIF, FileFilters.GIF },
            { GridExportFormats.ICO, FileFilters.ICO },
            { GridExportFormats.JPEG, FileFilters.JPEG },
            { GridExportFormats.PNG, FileFilters.PNG },
            { GridExportFormats.TIFF, FileFilters.TIFF },
            { GridExportFormats.WMF, FileFilters.WMF }
        };

        /// <summary>
        /// These are created once in the static constructor and exposed through the read-only
        /// properties below. Command bindings match by instance, so callers must use these
        /// properties; a new RoutedCommand with the same name would not be handled.
        /// </summary>
        private static readonly RoutedCommand collapseAllRoutedCommand;
        private static readonly RoutedCommand copyToClipboardRoutedCommand;
        private static readonly RoutedCommand expandAllRoutedCommand;
        private static readonly RoutedCommand exportCommand;
        private static readonly RoutedCommand printCommand;

        public static RoutedCommand CollapseAllCommand => collapseAllRoutedCommand;

        public static RoutedCommand CopyToClipboardCommand => copyToClipboardRoutedCommand;

        public static RoutedCommand ExpandAllCommand => expandAllRoutedCommand;

        public static RoutedCommand ExportCommand => exportCommand;

        public static RoutedCommand PrintCommand => printCommand;

        /// <summary>
        /// Initializes the <see cref="GridCommands"/> class.
        /// </summary>
        static GridCommands()
        {
            exportCommand = new RoutedCommand("GridControlExportCommand", typeof(GridCommands));
            copyToClipboardRoutedCommand = new RoutedCommand("GridControlCopyToClipboardCommand", typeof(GridCommands));
            expandAllRoutedCommand = new RoutedCommand("GridControlExpandAllCommand", typeof(GridCommands));
            collapseAllRoutedCommand = new RoutedCommand("GridControlCollapseAllCommand", typeof(GridCommands));
            printCommand = new RoutedCommand("GridControlPrintCommand", typeof(GridCommands));

            // Registering on the type rather than on an instance gives every GridControl these
            // bindings. The grid is passed as the sender, which is why each handler casts s to
            // GridControl.
            Type type = typeof(GridControl);

            CommandManager.RegisterClassCommandBinding(type, new CommandBinding(collapseAllRoutedCommand, (s, e) => CollapseAll((GridControl)s), (s, e) => e.CanExecute = CanCollapseAll((GridControl)s)));
            CommandManager.RegisterClassCommandBinding(type, new CommandBinding(copyToClipboardRoutedCommand, (s, e) => CopyToClipboard((GridControl)s), (s, e) => e.CanExecute = CanExportOrPrint((GridControl)s)));
            CommandManager.RegisterClassCommandBinding(type, new CommandBinding(expandAllRoutedCommand, (s, e) => ExpandAll((GridControl)s), (s, e) => e.CanExecute = CanExpandAll((GridControl)s)));
            // The command parameter must be a GridExportFormats value. Any other type makes the
            // cast throw InvalidCastException, and a null parameter throws NullReferenceException
            // on unboxing. CanExecute does not check the parameter.
            CommandManager.RegisterClassCommandBinding(type, new CommandBinding(exportCommand, (s, e) => Export((GridControl)s, (GridExportFormats)e.Parameter), (s, e) => e.CanExecute = CanExportOrPrint((GridControl)s)));
            CommandManager.RegisterClassCommandBinding(type, new CommandBinding(printCommand, (s, e) => Print((GridControl)s), (s, e) => e.CanExecute = CanExportOrPrint((GridControl)s)));
        }

        /// <summary>
        /// Determines whether this instance can collapse all.
        /// </summary>
        /// <param name="pGridControl">The <see cref="GridControl"/> object.</param>
        /// <returns>
        /// <c>true</c> if this instance can collapse all; otherwise, <c>false</c>.
        /// </returns>
        private static bool CanCollapseAll(GridControl pGridControl)
        {
            // The command is enabled when the grid has grouping or shows a tree list, and
            // CollapseAll picks the matching operation for each case.
            return pGridControl.IsGrouped || pGridControl.View is TreeListView;
        }

        private static void CollapseAll(GridControl pGridControl)
        {
            // A tree list collapses its nodes. Any other view falls back to collapsing groups,
            // which CanCollapseAll allows only when the grid is grouped.
            if (pGridControl.View is TreeListView pTreeListView)
                pTreeListView.CollapseAllNodes();
            else
                pGridControl.CollapseAllGroups();
        }

        private static bool CanExportOrPrint(GridControl pGridControl)
        {
            // A null source disables copy, export and print. A source that is not enumerable also
            // fails the pattern below, and an enumerable one is judged by the Any extension
            // applied to it.
            if (pGridControl.ItemsSource == null)
                return false;

            return pGridControl.ItemsSource is IEnumerable pItemsSource && pItemsSource.Any();
        }

        private static void CopyToClipboard(GridControl pGridControl)
        {
            // Only a TableView offers the text export used here, so other views throw with their
            // type name in the message.
            if (!(pGridControl.View is TableView pTableView))
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "The view type '{0}' is not supported yet.", pGridControl.View.GetType().Name));

            // With zero or one selected row the whole view is copied; with two or more, only the
            // selection is. For example, three selected rows give Count 3 > 1, so just those three
            // are copied. The flag stays set on the view after this call.
            pTableView.PrintSelectedRowsOnly = pGridControl.SelectedItems.Count > 1;

            using (MemoryStream pStream = new MemoryStream())
            {
                // The reader wraps the same stream the export will write into. Disposing the
                // reader also disposes the stream.
                using (StreamReader pReader = new StreamReader(pStream))
                {
                    pTableView.ExportToText(pStream, new TextExportOptions { Encoding = Encoding.UTF8 });

                    // Rewinds to the start so that ReadToEnd returns everything the export wrote
                    // rather than reading on from where writing stopped.
                    pStream.Position = 0;

                    Clipboard.SetText(pReader.ReadToEnd());

                    return;
                }
            }
        }

        private static bool CanExpandAll(GridControl pGridControl)
        {
            // Uses the same test as CanCollapseAll, so expand and collapse are always enabled
            // together.
            return pGridControl.IsGrouped || pGridControl.View is TreeListView;
        }

        private static void ExpandAll(GridControl pGridControl)
        {
            // Mirrors CollapseAll: nodes for a tree list, groups for any other view.
            if (pGridControl.View is TreeListView pTreeListView)
                pTreeListView.ExpandAllNodes();
            else
                pGridControl.ExpandAllGroups();
        }

        private static void Export(GridControl pGridControl, GridExportFormats pGridExportFormats)
        {
            if (!(pGridControl.View is TableView pTableView))
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "The view type '{0}' is not supported yet.", pGridControl.View.GetType().Name));

            // Turns the requested format value into a list through an extension method. The list
            // order decides the order of the filters in the dialog.
            IList<GridExportFormats> pListExportFormats = pGridExportFormats.ToList<GridExportFormats>();

            // Each format is mapped to its filter string through FilterMap and FileFilter. A
            // format repeated in the list would make ToDictionary throw ArgumentException.
            IDictionary<GridExportFormats, string> pDictionaryGridExportFormats = pListExportFormats.ToDictionary(pF => pF, pF => FileFilter.GetFilterString(FilterMap[pF]));

            // The filter strings are joined with '|' into the dialog's Filter, in the order of the
            // dictionary's Values.
            string pFilters = pDictionaryGridExportFormats.Values.ToString("|");

            // The suggested file name is the current local time in the yyyy-MM-dd_HH-mm-ss
            // pattern, so exports within the same second propose the same name.
            Win32.SaveFileDialog pSaveFileDialog = new Win32.SaveFileDialog
            {
                Filter = pFilters,
                FileName = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss", CultureInfo.CurrentCulture)
            };

            bool? pDialogResult = pSaveFileDialog.ShowDialog();

            // A cancelled dialog returns false and ends the export before anything is written.
            if (pDialogResult == false)
                return;

            string pFileName = pSaveFileDialog.FileName;

            // FilterIndex is 1-based and identifies the filter the user left selected.
            int pFilterIndex = pSaveFileDialog.FilterIndex;

            // Keys and Values of one Dictionary enumerate in matching order, so the key at
            // FilterIndex - 1 is the format whose filter was chosen. For example, with CSV then
            // PDF and the second filter picked, index 1 yields PDF.
            GridExportFormats pSelectedGridExportFormat = pDictionaryGridExportFormats.Keys.ToList()[pFilterIndex - 1];

            // Same selection rule as copying: two or more selected rows restrict the file to those
            // rows.
            pTableView.PrintSelectedRowsOnly = pGridControl.SelectedItems.Count > 1;

            ExportToFile(pTableView, pFileName, pSelectedGridExportFormat);
        }

        private static void ExportToFile(TableView pTableView, string pFileName, GridExportFormats pGridExportFormat)
        {
            // Dispatches to the DevExpress export for the chosen format. Image formats share
            // ExportToImage with the matching System.Drawing ImageFormat, and a format without a
            // case writes no file.
            switch (pGridExportFormat)
            {
                case GridExportFormats.BMP:
                    pTableView.ExportToImage(pFileName, new ImageExportOptions(ImageFormat.Bmp));

                    break;

                case GridExportFormats.CSV:
                    // CSV is a text export with a comma separator, while TXT below uses the
                    // default text options.
                    pTableView.ExportToText(pFileName, new TextExportOptions(","));

                    break;

                case GridExportFormats.EMF:
                    pTableView.ExportToImage(pFileName, new ImageExportOptions(ImageFormat.Emf));

                    break;

                case GridExportFormats.GIF:
                    pTableView.ExportToImage(pFileName, new ImageExportOptions(ImageFormat.Gif));

                    break;

                case GridExportFormats.HTML:
                    pTableView.ExportToHtml(pFileName);

                    break;

                case GridExportFormats.ICO:
                    pTableView.ExportToImage(pFileName, new ImageExportOptions(ImageFormat.Icon));

                    break;

                case GridExportFormats.JPEG:
                    pTableView.ExportToImage(pFileName, new ImageExportOptions(ImageFormat.Jpeg));

                    break;

                case GridExportFormats.MHT:
                    pTableView.ExportToMht(pFileName);

                    break;

                case GridExportFormats.PDF:
                    pTableView.ExportToPdf(pFileName);

                    break;

                case GridExportFormats.PNG:
                    pTableView.ExportToImage(pFileName, new ImageExportOptions(ImageFormat.Png));

                    break;

                case GridExportFormats.RTF:
                    pTableView.ExportToRtf(pFileName);

                    break;

                case GridExportFormats.TIFF:
                    pTableView.ExportToImage(pFileName, new ImageExportOptions(ImageFormat.Tiff));

                    break;

                case GridExportFormats.TXT:
                    pTableView.ExportToText(pFileName);

                    break;

                case GridExportFormats.WMF:
                    pTableView.ExportToImage(pFileName, new ImageExportOptions(ImageFormat.Wmf));

                    break;

                case GridExportFormats.XLS:
                    pTableView.ExportToXls(pFileName);

                    break;

                case GridExportFormats.XLSX:
                    pTableView.ExportToXlsx(pFileName);

                    break;

                case GridExportFormats.XPS:
                    pTableView.ExportToXps(pFileName);

                    break;
            }
        }

        private static void Print(GridControl pGridControl)
        {
            // Printing shares the TableView requirement of copy and export.
            if (!(pGridControl.View is TableView pTableView))
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "The view type '{0}' is not supported yet.", pGridControl.View.GetType().Name));

            pTableView.PrintSelectedRowsOnly = pGridControl.SelectedItems.Count > 1;

            // The link prints the table view. It is disposed either in the catch below or in the
            // completion handler, so it is not disposed here after PrintAsync returns.
            PrintableControlLink pPrintableControlLink = new PrintableControlLink(pTableView);

            try
            {
                pPrintableControlLink.Landscape = true;

                // The handler is attached before printing starts so that the later completion can
                // detach it and dispose the landscape-configured link.
                pPrintableControlLink.PrintCompleted += PrintableControlLink_PrintCompleted;

                pPrintableControlLink.PrintAsync();
            }
            catch
            {
                // If setup or starting the print throws, this path undoes the subscription and
                // disposes the link itself, then rethrows the original exception.
                pPrintableControlLink.PrintCompleted -= PrintableControlLink_PrintCompleted;

                pPrintableControlLink.Dispose();

                throw;
            }
        }

        private static void PrintableControlLink_PrintCompleted(object pSender, AsyncCompletedEventArgs pArgs)
        {
            // The sender is the link whose print finished, because this handler is attached only
            // to PrintableControlLink instances. It is detached before disposal so that it runs
            // just once per link.
            PrintableControlLink pLink = (PrintableControlLink)pSender;
            pLink.PrintCompleted -= PrintableControlLink_PrintCompleted;
            pLink.Dispose();
        }
    }
}
