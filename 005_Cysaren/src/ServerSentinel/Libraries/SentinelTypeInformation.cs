/*
 * Holds a type's name, description and icon, keeping the icon only as PNG bytes that Icon encodes
 * on set and decodes on get.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Cysaren.ServerSentinel.Libraries
{
	[Serializable()]
	public class SentinelTypeInformation
	{
		#region Properties

		public string Description { get; set; }

		public Image Icon
		{
			get
			{
				// Not disposed: Image.FromStream needs its stream open for the image's whole
				// lifetime.
				var stream = new MemoryStream(m_RawIcon);
				return Image.FromStream(stream);
			}
			set
			{
				using (var stream = new MemoryStream())
				{
					value.Save(stream, ImageFormat.Png);
					m_RawIcon = stream.ToArray();
				}
			}
		}

		public string Name { get; set; }

		byte[] m_RawIcon;
		#endregion
	}
}
