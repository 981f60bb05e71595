// Plain stand-in for DevExpress printing (DevExpress.Xpf.Printing and DevExpress.XtraPrinting, not served):
// the printable link and export options the product's WPF files name, enough to compile them.
using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Text;

namespace DevExpress.Xpf.Printing
{
	/// <summary>
	/// Prints a control that can be printed.
	/// </summary>
	public class PrintableControlLink : IDisposable
	{
		public PrintableControlLink(object printableControl)
		{
			this.PrintableControl = printableControl;
		}

		public object PrintableControl { get; }

		public bool Landscape { get; set; }

		public event AsyncCompletedEventHandler PrintCompleted;

		public void CreateDocument()
		{
		}

		public void CreateDocument(bool buildPagesInBackground)
		{
		}

		public void Print()
		{
		}

		public void PrintAsync()
		{
		}

		public void ShowPrintPreview(System.Windows.Window owner)
		{
		}

		public void ShowPrintPreviewDialog(System.Windows.Window owner)
		{
		}

		public void Dispose()
		{
		}
	}
}

namespace DevExpress.XtraPrinting
{
	/// <summary>
	/// Base of the export options.
	/// </summary>
	public class ExportOptionsBase
	{
	}

	/// <summary>
	/// Options of an image export.
	/// </summary>
	public class ImageExportOptions : ExportOptionsBase
	{
		public ImageExportOptions()
		{
		}

		public ImageExportOptions(ImageFormat format)
		{
			this.Format = format;
		}

		public ImageFormat Format { get; set; }

		public int Resolution { get; set; } = 96;
	}

	/// <summary>
	/// Options of a text export.
	/// </summary>
	public class TextExportOptions : ExportOptionsBase
	{
		public TextExportOptions()
		{
		}

		public TextExportOptions(string separator)
		{
			this.Separator = separator;
		}

		public TextExportOptions(string separator, Encoding encoding)
		{
			this.Separator = separator;
			this.Encoding = encoding;
		}

		public string Separator { get; set; } = "\t";

		public Encoding Encoding { get; set; } = Encoding.UTF8;

		public TextExportMode TextExportMode { get; set; }
	}

	/// <summary>
	/// Options of a CSV export.
	/// </summary>
	public class CsvExportOptions : TextExportOptions
	{
	}

	/// <summary>
	/// Whether text exports keep values or formatted text.
	/// </summary>
	public enum TextExportMode
	{
		Value,
		Text
	}
}
