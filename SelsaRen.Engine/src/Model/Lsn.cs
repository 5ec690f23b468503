/*
 * An immutable three-part log address that compares part by part, prints as fixed-width lower-case
 * hex, and parses that text back. Equality, hashing and every operator go through CompareTo, so
 * sorting and equality always agree.
 */
using System;
using System.Globalization;

namespace SelsaRen.Engine
{
    /// <summary>
    /// Log sequence number, SQL Server's address of a log record: virtual log file (Lsn1), block in it (Lsn2) and slot
    /// in the block (Lsn3), written "0000002a:000001b8:0003". Ordered by the three parts in turn.
    /// </summary>
    [Serializable]
    public struct Lsn : IEquatable<Lsn>, IComparable<Lsn>, IComparable
    {
        public static Lsn Zero
        {
            // Equals default(Lsn).
            get { return new Lsn(0, 0, 0); }
        }

        public Lsn(uint lsn1, uint lsn2, ushort lsn3)
        {
            Lsn1 = lsn1;
            Lsn2 = lsn2;
            Lsn3 = lsn3;
        }

        public uint Lsn1 { get; }
        public uint Lsn2 { get; }
        public ushort Lsn3 { get; }

        public bool IsZero
        {
            get { return Lsn1 == 0 && Lsn2 == 0 && Lsn3 == 0; }
        }

        /// <summary>Reads "vlf:block:slot" in hexadecimal, as ToString writes it (a "0x" before each part and
        /// surrounding parentheses are allowed); an empty text is Zero.</summary>
        public static Lsn Parse(string text)
        {
            // Null, empty or blank text gives Zero rather than an error.
            if (string.IsNullOrWhiteSpace(text))
                return Zero;
            // For example, " (0x2a:0x1b8:0x3) " is trimmed, its parentheses are stripped, and it
            // splits into three parts; Hex then drops each "0x", giving 42, 440 and 3. Text that
            // is not hex, or a slot above ffff, makes the parse calls throw.
            string[] parts = text.Trim().Trim('(', ')').Split(':');
            if (parts.Length != 3)
                throw new FormatException(string.Format("'{0}' is not an LSN (expected xxxxxxxx:xxxxxxxx:xxxx).", text));
            return new Lsn(uint.Parse(Hex(parts[0]), NumberStyles.HexNumber, CultureInfo.InvariantCulture),
                uint.Parse(Hex(parts[1]), NumberStyles.HexNumber, CultureInfo.InvariantCulture),
                ushort.Parse(Hex(parts[2]), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The "0x" prefix is matched without regard to case, and whitespace around each part is
        /// trimmed before the check.
        /// </summary>
        private static string Hex(string part)
        {
            part = part.Trim();
            return part.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? part.Substring(2) : part;
        }

        public int CompareTo(Lsn other)
        {
            // The first part that differs decides the order, so 0000002a:00000000:0000 sorts after
            // 00000029:ffffffff:ffff.
            int result = Lsn1.CompareTo(other.Lsn1);
            if (result == 0)
                result = Lsn2.CompareTo(other.Lsn2);
            if (result == 0)
                result = Lsn3.CompareTo(other.Lsn3);
            return result;
        }

        public int CompareTo(object other)
        {
            // Null and any object that is not an Lsn sort before every Lsn.
            if (!(other is Lsn))
                return 1;
            return CompareTo((Lsn)other);
        }

        public bool Equals(Lsn other)
        {
            return CompareTo(other) == 0;
        }

        public override bool Equals(object other)
        {
            return other is Lsn && Equals((Lsn)other);
        }

        public override int GetHashCode()
        {
            // The uint products wrap in an unchecked context before the cast, and equal Lsns
            // always give equal hashes.
            return (int)(Lsn1 * 397 ^ Lsn2 * 31 ^ Lsn3);
        }

        public override string ToString()
        {
            // Each part is zero-padded, to 8, 8 and 4 digits: (42, 440, 3) becomes
            // "0000002a:000001b8:0003", which Parse reads back.
            return string.Format(CultureInfo.InvariantCulture, "{0:x8}:{1:x8}:{2:x4}", Lsn1, Lsn2, Lsn3);
        }

        public static bool operator ==(Lsn first, Lsn second) { return first.CompareTo(second) == 0; }
        public static bool operator !=(Lsn first, Lsn second) { return first.CompareTo(second) != 0; }
        public static bool operator <(Lsn first, Lsn second) { return first.CompareTo(second) < 0; }
        public static bool operator <=(Lsn first, Lsn second) { return first.CompareTo(second) <= 0; }
        public static bool operator >(Lsn first, Lsn second) { return first.CompareTo(second) > 0; }
        public static bool operator >=(Lsn first, Lsn second) { return first.CompareTo(second) >= 0; }
    }
}
