using System;

namespace PaperManagementApplication
{
    /// <summary>
    /// Conversions between the units, in decimal: 1 in = 25.4 mm = 72 pt. Multiplications come
    /// before divisions so that whole values stay exact.
    /// </summary>
    public static class UnitConversion
    {
        private const decimal MmPerInch = 25.4m;
        private const decimal PtPerInch = 72m;

        public static decimal MmFromInch(decimal inches) { return inches * MmPerInch; }
        public static decimal MmFromPt(decimal points) { return points * MmPerInch / PtPerInch; }
        public static decimal InchFromMm(decimal mm) { return mm / MmPerInch; }
        public static decimal InchFromPt(decimal points) { return points / PtPerInch; }
        public static decimal PtFromMm(decimal mm) { return mm * PtPerInch / MmPerInch; }
        public static decimal PtFromInch(decimal inches) { return inches * PtPerInch; }
    }
}
