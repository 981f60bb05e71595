// Stand-in for the maker's framework, Jam.IO.FileFilter.
using System;
using System.Collections.Generic;

namespace Jam.IO
{
	/// <summary>
	/// Makes the filter string of a file dialog from <see cref="FileFilters"/>.
	/// </summary>
	public static class FileFilter
	{
		private static readonly KeyValuePair<FileFilters, string>[] cFilters =
		{
			new KeyValuePair<FileFilters, string>(FileFilters.TXT, "Text files (*.txt)|*.txt"),
			new KeyValuePair<FileFilters, string>(FileFilters.CSV, "CSV files (*.csv)|*.csv"),
			new KeyValuePair<FileFilters, string>(FileFilters.HTML, "HTML files (*.html;*.htm)|*.html;*.htm"),
			new KeyValuePair<FileFilters, string>(FileFilters.MHT, "MHT files (*.mht)|*.mht"),
			new KeyValuePair<FileFilters, string>(FileFilters.PDF, "PDF files (*.pdf)|*.pdf"),
			new KeyValuePair<FileFilters, string>(FileFilters.RTF, "RTF files (*.rtf)|*.rtf"),
			new KeyValuePair<FileFilters, string>(FileFilters.XLS, "Excel 97-2003 files (*.xls)|*.xls"),
			new KeyValuePair<FileFilters, string>(FileFilters.XLSX, "Excel files (*.xlsx)|*.xlsx"),
			new KeyValuePair<FileFilters, string>(FileFilters.XPS, "XPS files (*.xps)|*.xps"),
			new KeyValuePair<FileFilters, string>(FileFilters.BMP, "Bitmap files (*.bmp)|*.bmp"),
			new KeyValuePair<FileFilters, string>(FileFilters.EMF, "EMF files (*.emf)|*.emf"),
			new KeyValuePair<FileFilters, string>(FileFilters.GIF, "GIF files (*.gif)|*.gif"),
			new KeyValuePair<FileFilters, string>(FileFilters.ICO, "Icon files (*.ico)|*.ico"),
			new KeyValuePair<FileFilters, string>(FileFilters.JPEG, "JPEG files (*.jpg;*.jpeg)|*.jpg;*.jpeg"),
			new KeyValuePair<FileFilters, string>(FileFilters.PNG, "PNG files (*.png)|*.png"),
			new KeyValuePair<FileFilters, string>(FileFilters.TIFF, "TIFF files (*.tif;*.tiff)|*.tif;*.tiff"),
			new KeyValuePair<FileFilters, string>(FileFilters.WMF, "WMF files (*.wmf)|*.wmf"),
			new KeyValuePair<FileFilters, string>(FileFilters.OlxEvent, "Event log files (*.xml)|*.xml"),
			new KeyValuePair<FileFilters, string>(FileFilters.All, "All files (*.*)|*.*")
		};

		/// <summary>
		/// Returns the filter string for the file types in <paramref name="pFilters"/>, in a fixed order
		/// with "All files" last; <see cref="FileFilters.Defined"/> adds nothing here (its owner adds its own filter).
		/// </summary>
		public static string GetFilterString(this FileFilters pFilters)
		{
			var lParts = new List<string>();
			foreach (KeyValuePair<FileFilters, string> lFilter in cFilters)
				if ((pFilters & lFilter.Key) != 0)
					lParts.Add(lFilter.Value);
			return string.Join("|", lParts);
		}
	}
}
