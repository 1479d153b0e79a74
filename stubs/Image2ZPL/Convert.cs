// Stand-in for the Image2ZPL library: a bitmap turned black and white and encoded as a ZPL ^GFA graphic field.
using System.Drawing;
using System.Text;

namespace Image2ZPL
{
    public static class Convert
    {
        /// <summary>
        /// "^FOx,y^GFA,total,total,bytesPerRow,data": one bit per pixel, 1 for black (luminance below half),
        /// each row padded to whole bytes, written in hex. The caller appends ^FS.
        /// </summary>
        public static string BitmapToZPLII(Bitmap bmp, int x, int y)
        {
            int byteRiga = (bmp.Width + 7) / 8;
            int totale = byteRiga * bmp.Height;
            var dati = new StringBuilder(totale * 2);
            for (int r = 0; r < bmp.Height; r++)
            {
                for (int b = 0; b < byteRiga; b++)
                {
                    int valore = 0;
                    for (int bit = 0; bit < 8; bit++)
                    {
                        int c = b * 8 + bit;
                        if (c >= bmp.Width) break;
                        Color p = bmp.GetPixel(c, r);
                        // A transparent pixel counts as the white paper.
                        if (p.A >= 128 && (p.R * 299 + p.G * 587 + p.B * 114) / 1000 < 128) valore |= 0x80 >> bit;
                    }
                    dati.Append(valore.ToString("X2"));
                }
            }
            return "^FO" + x + "," + y + "^GFA," + totale + "," + totale + "," + byteRiga + "," + dati;
        }
    }
}
