// Stand-in for SpreadsheetLight's SLStyle (the library is not to be had here): only the members
// that Cmp2Xls calls. It holds the cell format that SLDocument writes through DocumentFormat.OpenXml.
namespace SpreadsheetLight
{
    using DocumentFormat.OpenXml.Spreadsheet;
    using Color = System.Drawing.Color;

    public class SLStyle
    {
        internal bool Bold;
        internal bool WrapText;
        internal HorizontalAlignmentValues? Horizontal;
        internal PatternValues? Pattern;
        internal Color Foreground;
        internal Color Background;

        public void SetFontBold(bool IsBold)
        {
            Bold = IsBold;
        }

        public void SetHorizontalAlignment(HorizontalAlignmentValues HorizontalAlignment)
        {
            Horizontal = HorizontalAlignment;
        }

        public void SetWrapText(bool WrapText)
        {
            this.WrapText = WrapText;
        }

        public void SetPatternFill(PatternValues PatternType, Color ForegroundColor, Color BackgroundColor)
        {
            Pattern = PatternType;
            Foreground = ForegroundColor;
            Background = BackgroundColor;
        }

        internal SLStyle Clone()
        {
            return (SLStyle)MemberwiseClone();
        }

        internal string Key()
        {
            return Bold + "|" + WrapText + "|" + Horizontal + "|" + Pattern + "|" + Foreground.ToArgb() + "|" + Background.ToArgb();
        }
    }
}
