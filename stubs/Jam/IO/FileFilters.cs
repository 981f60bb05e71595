// Stand-in for the maker's framework, Jam.IO.FileFilters.
using System;

namespace Jam.IO
{
	/// <summary>
	/// File types offered by a file dialog; <see cref="FileFilter.GetFilterString"/> makes the dialog's filter.
	/// </summary>
	[Flags]
	public enum FileFilters : long
	{
		None = 0,
		/// <summary>The file type the dialog's owner defines itself.</summary>
		Defined = 1L << 0,
		TXT = 1L << 1,
		CSV = 1L << 2,
		HTML = 1L << 3,
		MHT = 1L << 4,
		PDF = 1L << 5,
		RTF = 1L << 6,
		XLS = 1L << 7,
		XLSX = 1L << 8,
		XPS = 1L << 9,
		BMP = 1L << 10,
		EMF = 1L << 11,
		GIF = 1L << 12,
		ICO = 1L << 13,
		JPEG = 1L << 14,
		PNG = 1L << 15,
		TIFF = 1L << 16,
		WMF = 1L << 17,
		/// <summary>Exported event log entries.</summary>
		OlxEvent = 1L << 18,
		/// <summary>All files (*.*).</summary>
		All = 1L << 62
	}
}
