/*
 * Builds enhanced metafiles and places them on the Windows clipboard in the CF_ENHMETAFILE format.
 * Open (plain GDI) and OpenPlus (a GDI+ Metafile) first get a reference device context, either the
 * default printer's or the window's, and create a metafile on it for the caller to draw into.
 * Close and ClosePlus then finish the metafile and hand its handle to the clipboard, deleting the
 * handle if the clipboard did not take it. A printer DC stays in the static refDC and is reused by
 * later calls, while a window DC is released as soon as the metafile exists. Open pairs with Close
 * and OpenPlus with ClosePlus.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Drawing;

namespace GraphTool
{
    public class Clip
    {
        [DllImport("gdi32.dll")]
        private static extern IntPtr CloseEnhMetaFile(IntPtr hDc);
        [DllImport("gdi32.dll")]
        private static extern IntPtr CreateEnhMetaFile(IntPtr hdcRef, string lpFilename, IntPtr lpRect, string lpDescription);
        [DllImport("gdi32.dll")]
        private static extern bool DeleteEnhMetaFile(IntPtr hEmf);
        [DllImport("user32.Dll")]
        private static extern bool CloseClipboard();
        [DllImport("user32.Dll")]
        private static extern bool EmptyClipboard();
        [DllImport("user32.Dll")]
        private static extern IntPtr GetDC(IntPtr hWnd);
        [DllImport("user32.Dll")]
        private static extern bool OpenClipboard(IntPtr hWndNewOwner);
        [DllImport("user32.Dll")]
        private static extern bool ReleaseDC(IntPtr hWnd, IntPtr hDc);

        [DllImport("user32.Dll")]
        public static extern IntPtr SetClipboardData(uint uFormat, IntPtr hMem);

        /// <summary>
        /// Standard clipboard format identifier for an enhanced-metafile handle, passed to
        /// SetClipboardData.
        /// </summary>
        public const uint CF_ENHMETAFILE = 14;

        /// <summary>
        /// Combined in PRINTDLG.Flags: PD_RETURNDC makes PrintDlg put a printer DC in hDC, and
        /// PD_RETURNDEFAULT uses the default printer without showing the dialog.
        /// </summary>
        const int PD_RETURNDC = 256;
        const int PD_RETURNDEFAULT = 1024;

        /// <summary>
        /// Marshalled to comdlg32, so field order and types must match the native PRINTDLG layout,
        /// with Pack = 1 removing padding between fields.
        /// </summary>
        [ComVisibleAttribute(false), StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 1)]
        internal class PRINTDLG
        {
            public int lStructSize;
            public IntPtr hwndOwner;
            public IntPtr hDevMode;
            public IntPtr hDevNames;
            public IntPtr hDC = IntPtr.Zero;
            public int Flags = PD_RETURNDC | PD_RETURNDEFAULT;
            public short FromPage;
            public short ToPage;
            public short MinPage;
            public short MaxPage;
            public short Copies;
            public IntPtr hInstance = IntPtr.Zero;
            public IntPtr lCustData = IntPtr.Zero;
            public IntPtr lpfnPrintHook;
            public IntPtr lpfnSetupHook = IntPtr.Zero;
            public IntPtr lpPrintTemplateName = IntPtr.Zero;
            public IntPtr lpSetupTemplateName = IntPtr.Zero;
            public IntPtr hPrintTemplate = IntPtr.Zero;
            public IntPtr hSetupTemplate = IntPtr.Zero;
        }

        [DllImport("comdlg32.Dll")]
        private static extern bool PrintDlg([In, Out] PRINTDLG lpPd);

        /// <summary>
        /// Reference DC shared by Open and OpenPlus; it is non-zero between calls only when it came
        /// from the printer, and usesGetDC marks a window DC that must be released right after use.
        /// </summary>
        private static IntPtr refDC = IntPtr.Zero;
        private static bool usesGetDC = false;

        public static IntPtr Open(IntPtr hWnd)
        {
            if (refDC == IntPtr.Zero)
            {
                PRINTDLG pd = new PRINTDLG();
                // PrintDlg checks lStructSize against its own structure size, so it must be set to
                // the marshalled size before the call.
                pd.lStructSize = Marshal.SizeOf(pd);
                // try to obtain DC from Printer
                if (PrintDlg(pd))
                {
                    refDC = pd.hDC;
                }
                // if failed, obtain DC for the window
                else
                {
                    refDC = GetDC(hWnd);                //  Clip.GetDC receives HDC
                    usesGetDC = true;
                }
            }

            // A null file name gives a memory-based metafile, and a zero rectangle lets GDI
            // compute the bounds from what is drawn; the returned handle is the recording DC.
            IntPtr hDC = CreateEnhMetaFile(refDC, null, IntPtr.Zero, null);

            if (usesGetDC)
            {
                // The window DC is needed only while the metafile is created, so it is released
                // here and the next call fetches a fresh one.
                ReleaseDC(hWnd, refDC);                 //   release DC after Clip.CreateEnhMetaFile
                refDC = IntPtr.Zero;
                usesGetDC = false;
            }
            return (hDC);
        }

        /// <summary>
        /// hDC must be the recording DC returned by Open; CloseEnhMetaFile ends recording and turns
        /// it into a metafile handle, which is zero on failure.
        /// </summary>
        public static void Close(IntPtr hWnd, IntPtr hDC)
        {
            IntPtr hEmf = CloseEnhMetaFile(hDC);
            if (hEmf != IntPtr.Zero)
            {
                // Clipboard data can only be set while the clipboard is open and has been emptied
                // by this owner. Once opened, the clipboard is closed again whatever happens.
                bool owned = false;
                if (OpenClipboard(hWnd))
                {
                    if (EmptyClipboard())
                        owned = SetClipboardData(CF_ENHMETAFILE, hEmf) == hEmf;
                    CloseClipboard();
                }
                // The clipboard owns the handle once SetClipboardData has taken it; otherwise the
                // local handle is deleted here.
                if (!owned) DeleteEnhMetaFile(hEmf);
            }
        }


        /// <summary>
        /// Same reference-DC logic as Open, but it wraps the recording in a GDI+ Metafile;
        /// EmfType.EmfOnly keeps only plain EMF records, so readers of ordinary EMF can play it.
        /// </summary>
        public static Metafile OpenPlus(IntPtr hWnd, RectangleF rect)

        {
            if (refDC == IntPtr.Zero)
            {
                PRINTDLG pd = new PRINTDLG();
                pd.lStructSize = Marshal.SizeOf(pd);
                // try to obtain DC from Printer
                if (PrintDlg(pd))
                {
                    refDC = pd.hDC;
                }
                // if failed, obtain DC for the window
                else
                {
                    refDC = GetDC(hWnd);                //  Clip.GetDC receives HDC
                    usesGetDC = true;
                }
            }

            Metafile metafile = new Metafile(refDC, EmfType.EmfOnly);


            if (usesGetDC)
            {
                ReleaseDC(hWnd, refDC);                 //   release DC after creating the metafile
                refDC = IntPtr.Zero;
                usesGetDC = false;
            }
            return (metafile);
        }


        public static void ClosePlus(IntPtr hWnd, Metafile meta)  
        {
            // Takes the native EMF handle out of the Metafile, and the clipboard or
            // DeleteEnhMetaFile becomes responsible for that handle.
            IntPtr hEmf = meta.GetHenhmetafile();
            if (hEmf != IntPtr.Zero)
            {
                bool owned = false;
                if (OpenClipboard(hWnd))
                {
                    if (EmptyClipboard())
                        owned = SetClipboardData(CF_ENHMETAFILE, hEmf) == hEmf;
                    CloseClipboard();
                }
                if (!owned) DeleteEnhMetaFile(hEmf);
                // Disposes the managed wrapper once its handle has been passed to the clipboard or
                // deleted.
                meta.Dispose();
            }
        }

    }
}
