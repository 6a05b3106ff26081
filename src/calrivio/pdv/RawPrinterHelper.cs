/*
 * Prints by handing bytes straight to the Windows spooler. SendStringToPrinter opens the named
 * printer, starts a RAW document and a page, and writes the whole buffer. It then ends the page
 * and the document and closes the printer, in the reverse order.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace BranoRia.calrivio.pdv
{
    /// <summary>
    /// Sends text to a printer as one raw document through the Windows spooler, so the ESC/POS
    /// commands reach the printer untouched.
    /// </summary>
    public static class RawPrinterHelper
    {
        /// <summary>
        /// Mirrors DOC_INFO_1A: the field order and the ANSI strings must match what
        /// StartDocPrinterA reads, and a null pOutputFile sends the job to the printer rather than
        /// to a file.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class DOCINFOA
        {
            [MarshalAs(UnmanagedType.LPStr)] public string pDocName;
            [MarshalAs(UnmanagedType.LPStr)] public string pOutputFile;
            [MarshalAs(UnmanagedType.LPStr)] public string pDataType;
        }

        [DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern bool OpenPrinter(string szPrinter, out IntPtr hPrinter, IntPtr pd);

        [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterA", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern bool StartDocPrinter(IntPtr hPrinter, int level, [In] DOCINFOA di);

        [DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true)]
        private static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError = true)]
        private static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError = true)]
        private static extern bool EndPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true)]
        private static extern bool WritePrinter(IntPtr hPrinter, byte[] pBytes, int dwCount, out int dwWritten);

        /// <summary>
        /// Each character becomes one byte (ISO-8859-1), so command bytes such as the QR-code
        /// length pass unchanged. Returns whether every byte was written.
        /// </summary>
        public static bool SendStringToPrinter(string szPrinterName, string szString)
        {
            // For example, é (U+00E9) becomes byte 0xE9 and ESC (U+001B) stays 0x1B; characters
            // above U+00FF have no byte in this encoding and are replaced.
            byte[] bytes = Encoding.GetEncoding("ISO-8859-1").GetBytes(szString);
            int written = 0;
            bool sucesso = false;
            IntPtr hPrinter;

            if (OpenPrinter(szPrinterName, out hPrinter, IntPtr.Zero))
            {
                // Level 1 tells the spooler the struct is DOC_INFO_1, and the RAW data type passes
                // the bytes to the printer without driver rendering.
                if (StartDocPrinter(hPrinter, 1, new DOCINFOA { pDocName = "BranoRia", pDataType = "RAW" }))
                {
                    if (StartPagePrinter(hPrinter))
                    {
                        // A short write counts as failure even when WritePrinter returns true: 120
                        // bytes with 100 written gives false.
                        sucesso = WritePrinter(hPrinter, bytes, bytes.Length, out written) && written == bytes.Length;
                        // Each End and Close call matches a Start or Open that succeeded, so a
                        // failed write still closes the job and the handle.
                        EndPagePrinter(hPrinter);
                    }
                    EndDocPrinter(hPrinter);
                }
                ClosePrinter(hPrinter);
            }
            return sucesso;
        }
    }
}
