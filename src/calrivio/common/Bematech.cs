/*
 * Static ESC/POS control strings for receipt printers, covering init, alignment, fonts and print
 * modes, cut, cash drawer, colour and the QR code function sequence. Callers concatenate them with
 * text and send the result to the printer. Nothing here performs I/O.
 */
namespace BranoRia.calrivio.common
{
    public static class Bematech
    {
        /// <summary>
        /// Static field initializers run in textual order, so cESC and cGS must stay above the
        /// strings that use them. If they were moved below, those strings would be built from '\0'.
        /// </summary>
        public static readonly char cESC = (char)0x1b;
        public static readonly char cGS  = (char)0x1d;

        /// <summary>
        /// The leading "" makes every + a string concatenation. Without it, cESC + '@' would be int
        /// addition, 27 + 64 = 91, not a two-character string.
        /// </summary>
        public static readonly string eInit              = "" + cESC + '@';
        public static readonly string eLF                = "\n";
        public static readonly string eHT                = "\t";
        public static readonly string eUTF8              = "" + cESC + 't' + (char)0x08;
        public static readonly string eCentre            = "" + cESC + 'a' + (char)0x01;
        public static readonly string eLeft              = "" + cESC + 'a' + (char)0x00;
        public static readonly string eRight             = "" + cESC + 'a' + (char)0x02;
        public static readonly string eFontA             = "" + cESC + 'M' + (char)0x00;
        public static readonly string eFontB             = "" + cESC + 'M' + (char)0x01;
        public static readonly string eCut               = "" + cGS + 'V' + 'A' + (char)0x01;
        /// <summary>
        /// In each GS ( k command, the two bytes after 'k' are a little-endian parameter count.
        /// Here 0x04 0x00 covers the four bytes '1', 'A', model and 0x00, and the 0x03 0x00 in the
        /// lines below covers three.
        /// </summary>
        public static readonly string eQRCodeModel1      = "" + cGS + '(' + 'k' + (char)0x04 + (char)0x00 + '1' + 'A' + (char)0x31 + (char)0x00;
        public static readonly string eQRCodeModel2      = "" + cGS + '(' + 'k' + (char)0x04 + (char)0x00 + '1' + 'A' + (char)0x32 + (char)0x00;
        public static readonly string eQRCodeModelM      = "" + cGS + '(' + 'k' + (char)0x04 + (char)0x00 + '1' + 'A' + (char)0x33 + (char)0x00;
        public static readonly string eQRCodeModule3     = "" + cGS + '(' + 'k' + (char)0x03 + (char)0x00 + '1' + 'C' + (char)0x03;
        public static readonly string eQRCodeModule4     = "" + cGS + '(' + 'k' + (char)0x03 + (char)0x00 + '1' + 'C' + (char)0x04;
        public static readonly string eQRCodeErrCrL      = "" + cGS + '(' + 'k' + (char)0x03 + (char)0x00 + '1' + 'E' + (char)0x30;
        public static readonly string eQRCodeErrCrM      = "" + cGS + '(' + 'k' + (char)0x03 + (char)0x00 + '1' + 'E' + (char)0x31;
        public static readonly string eQRCodeErrCrQ      = "" + cGS + '(' + 'k' + (char)0x03 + (char)0x00 + '1' + 'E' + (char)0x32;
        public static readonly string eQRCodeErrCrH      = "" + cGS + '(' + 'k' + (char)0x03 + (char)0x00 + '1' + 'E' + (char)0x33;
        /// <summary>
        /// This is only the command head. The caller appends pL pH for the data length plus 3,
        /// because eQRCodeDataEnd's three bytes are counted, then eQRCodeDataEnd and the data. A
        /// 50-character payload gives 53, so pL = 0x35 and pH = 0x00.
        /// </summary>
        public static readonly string eQRCodeDataIni     = "" + cGS + '(' + 'k';
        public static readonly string eQRCodeDataEnd     = "" + '1' + 'P' + (char)0x30;
        /// <summary>
        /// Prints the stored symbol, so it must follow the store sequence. Model, module size and
        /// error level go before the store.
        /// </summary>
        public static readonly string eQRCodeEnds        = "" + cGS + '(' + 'k' + (char)0x03 + (char)0x00 + '1' + 'Q' + (char)0x30;
        public static readonly string eFont0             = "" + cGS + '!' +  (char)0x00;
        public static readonly string eFont1             = "" + cGS + '!' +  (char)0x01;
        public static readonly string eFont2             = "" + cGS + '!' +  (char)0x02;
        public static readonly string eFont3             = "" + cGS + '!' +  (char)0x03;
        public static readonly string eFont4             = "" + cGS + '!' +  (char)0x04;
        public static readonly string eFont5             = "" + cGS + '!' +  (char)0x05;
        public static readonly string eFont6             = "" + cGS + '!' +  (char)0x06;
        public static readonly string eFont7             = "" + cGS + '!' +  (char)0x07;
        public static readonly string eDrawer            = "" + cESC + 'p' + (char)0x00 + '<' + 'x';

        public static readonly string eEmpheOn           = "" + cESC + 'E' + (char)0x01;
        public static readonly string eEmpheOff          = "" + cESC + 'E' + (char)0x00;
        public static readonly string eDbStrkOn          = "" + cESC + 'G' + (char)0x01;
        public static readonly string eDbStrkOff         = "" + cESC + 'G' + (char)0x00;
        /// <summary>
        /// ESC ! sets the whole mode byte at once, so each of these replaces the previous mode
        /// rather than adding to it. For emphasized double height, send one byte with 0x08 | 0x10 =
        /// 0x18. eNmlText and ePrintModeOff are the same bytes.
        /// </summary>
        public static readonly string eNmlText           = "" + cESC + '!' + (char)0x00;
        public static readonly string eSmlText           = "" + cESC + '!' + (char)0x01;
        public static readonly string eEmphasizedOn      = "" + cESC + '!' + (char)0x08;
        public static readonly string eDoubleHeightOn    = "" + cESC + '!' + (char)0x10;
        public static readonly string eDoubleWidthOn     = "" + cESC + '!' + (char)0x20;
        public static readonly string eUnderlineOn       = "" + cESC + '!' + (char)0x80;
        public static readonly string ePrintModeOff      = "" + cESC + '!' + (char)0x00;
        public static readonly string eRedColorOn        = "" + cESC + 'r' + (char)0x01;
        public static readonly string eRedColorOff       = "" + cESC + 'r' + (char)0x00;

    }
}
