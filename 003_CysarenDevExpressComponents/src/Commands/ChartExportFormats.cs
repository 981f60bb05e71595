/*
 * Each format is its own bit, so formats combine with |; for example PDF | PNG is 0x4 | 0x1000 =
 * 0x1004.
 */
using System;

namespace Cysaren.DevExpressComponents.Commands
{
    [Flags]
    public enum ChartExportFormats
    {
        HTML = 0x1,
        MHT = 0x2,
        PDF = 0x4,
        RTF = 0x8,
        XLS = 0x10,
        XLSX= 0x20,
        XPS = 0x40,
        BMP = 0x80,
        EMF = 0x100,
        GIF = 0x200,
        ICO = 0x400,
        JPEG = 0x800,
        PNG = 0x1000,
        TIFF = 0x2000,
        WMF = 0x4000
    }
}
