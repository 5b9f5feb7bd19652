/*
 * Converts between doubles and short engineering-style strings that use SI prefix letters, with
 * 'u' for micro and a space marking the unit slot in the shared table "yzafpnum kMGTPEZY".
 * EngineeringToDouble reads text such as "4k" or "500u" back into a double. EngFormat,
 * Num2StringNiceDouble and Num2StringFixedWidth turn doubles into text. Num2StringNiceDouble
 * passes values outside its large/small bounds to EngFormat, and when fewer than three significant
 * digits are wanted it reformats that mantissa by calling itself. All methods are static and keep
 * no state.
 */
using System;
using System.Linq;

namespace VariableResistorDesign
{
    class AlviriaFormat
    {
        // this is to read resistors or capacitors with non-standard prefixes (eg "u" for micro), as well as multiple decimal places (500u), and no decimal places (4k)
        static public double EngineeringToDouble(string inStr, double defaultValue)
        {
            // Index of the space in the prefix table, which is the unit position; subtracting it
            // turns a table index into a count of power-of-1000 steps.
            const int prefixes0 = 8;
            // The number runs up to the last digit or dot. With none, this is -1, the parsed text
            // is empty and defaultValue is used.
            int valueEndsAt = inStr.LastIndexOfAny("0123456789.".ToCharArray());
            double value;
            if (!double.TryParse(inStr.Substring(0, valueEndsAt+1), out value))
                value = defaultValue;    // eg if there are no numbers

            if (valueEndsAt+1 == inStr.Length)
                return value;            // no prefix, so we're done

            string prefixStr = inStr.Substring(valueEndsAt+1, inStr.Length-valueEndsAt-1);
            // Only the first character after the number is checked, so "4kohm" reads as 4000. A
            // space there, as in "4 k", matches the unit slot and leaves the value unchanged.
            int prefixPosn = prefixStr[0].ToString().IndexOfAny("yzafpnum kMGTPEZY".ToCharArray());
            if (prefixPosn == -1)
                return value;       // prefix didn't match any of our special codes

            int prefix = "yzafpnum kMGTPEZY".IndexOf(prefixStr[0]);
            // Example: in "500u", 'u' is at index 6, so (6-8)*3 = -6 and the result is 500e-6.
            prefix = (prefix - prefixes0)*3;        // yotta is 24, zetta is 21, exa 18, peta 15, tera 12, giga 9, mega 6
            return value*Math.Pow(10, prefix);
        }

        static public string Num2StringNiceDouble(double x, int sigDigits, double large, double small)
        {
            // A request for 0 or fewer digits behaves like a request for 1.
            sigDigits = Math.Max(sigDigits, 1);

            if (x == 0.0)
                return "0";
            if (Double.IsNaN(x))
                return "NaN";
            else if (Double.IsNegativeInfinity(x))
                return "-Inf";
            else if (Double.IsPositiveInfinity(x))
                return "Inf";

            // first, some large and small numbers are better in exponential format, so let's convert that first
            if (Math.Abs(x) >= large || Math.Abs(x) <= small)
            {
                // Example with large = 1e4 and sigDigits = 2: EngFormat formats 12345 as "12.3k".
                string expFormat = EngFormat(x, Math.Max(sigDigits, 3));

                if (sigDigits < 3)		// Eng Format forces at least three sig digits, so reformat the mantissa with fewer
                {
                    int prefixPos1 = expFormat.IndexOfAny("yzafpnumkMGTPEZY".ToCharArray());
                    string prefix = "";
                    string num = expFormat;
                    if (prefixPos1 >= 0)
                    {
                        // we have a prefix, so separate it out
                        prefix = expFormat[expFormat.Length - 1].ToString();
                        num = expFormat.Substring(0, expFormat.Length - 1);
                    }

                    // The mantissa from the example goes through the fixed-point path below with
                    // two digits, so "12.3" becomes "12" and the result is "12k".
                    string trimmed = Num2StringNiceDouble(double.Parse(num), sigDigits, 1e6, 1e-6);
                    expFormat = trimmed + prefix;
                }

                int prefixPos = expFormat.IndexOfAny("yzafpnumkMGTPEZY".ToCharArray());
                string prefix2 = "";
                string num2 = expFormat;
                if (prefixPos >= 0)
                {
                    // we have a prefix, so separate it out
                    prefix2 = expFormat[expFormat.Length - 1].ToString();
                    num2 = expFormat.Substring(0, expFormat.Length - 1);
                }

                // Zeros are trimmed only when a dot is present, so integer mantissas such as "470"
                // keep their zeros.
                if (num2.Contains("."))
                {
                    num2 = num2.TrimEnd(new[] { '0' }).TrimEnd(new[] { '.' });
                }


                return num2 + prefix2;
            }

            // Decimal places needed so that sigDigits digits follow the leading digit. For
            // 0.001234 with 3 digits, floor(log10) is -3, so 3 - 1 + 3 = 5 places and "0.00123".
            // For 123456, -5 - 1 + 3 is below 0 and is raised to 0, so integer digits are never
            // rounded off.
            int decPlaces = (int)Math.Max(0,
                                          -Math.Floor(Math.Log10(Math.Abs(x))) - 1 + sigDigits);
            string stringX;
            switch (decPlaces)
            {
                case 0:
                    stringX = String.Format("{0:F0}", x);
                    break;
                case 1:
                    stringX = String.Format("{0:F1}", x);
                    break;
                case 2:
                    stringX = String.Format("{0:F2}", x);
                    break;
                case 3:
                    stringX = String.Format("{0:F3}", x);
                    break;
                case 4:
                    stringX = String.Format("{0:F4}", x);
                    break;
                case 5:
                    stringX = String.Format("{0:F5}", x);
                    break;
                case 6:
                    stringX = String.Format("{0:F6}", x);
                    break;
                case 7:
                    stringX = String.Format("{0:F7}", x);
                    break;
                case 8:
                    stringX = String.Format("{0:F8}", x);
                    break;
                case 9:
                    stringX = String.Format("{0:F9}", x);
                    break;
                case 10:
                    stringX = String.Format("{0:F10}", x);
                    break;
                case 11:
                    stringX = String.Format("{0:F11}", x);
                    break;
                // More than 11 places is capped at 12.
                default:
                    stringX = String.Format("{0:F12}", x);
                    break;
            }

            // Removes zeros left by the fixed format: "1.50" becomes "1.5" and "2.00" becomes "2".
            // The dot check stops "100" from losing its zeros.
            if (stringX.Contains("."))
            {
                stringX = stringX.TrimEnd(new[] { '0' }).TrimEnd(new[] { '.' });
            }

            return stringX;
        }

        static public string Num2StringNiceDouble(double x, int sigDigits)		// use default large/small numbers => never
        {
            // With these bounds the exponential branch is never taken. No finite value reaches
            // infinity, and the only magnitude at or below 0 is zero, which returns earlier.
            return Num2StringNiceDouble(x, sigDigits, Double.PositiveInfinity, 0.0);
        }

        static public string Num2StringFixedWidth(double num, int nCharWidth)
        {
            if (nCharWidth > 12 || nCharWidth < 2)
                throw new Exception("nCharsInclDotAndNeg must be between 2 and 12");

            int nCharsLeftOfDot;
            if (num == 0.0)
            {
                // Zero fills the whole width: width 5 gives "0." followed by three zeros.
                string str = "0.";
                for (int t = 2; t < nCharWidth; t++)
                    str += "0";
                return str;
            }
            // Truncation goes toward zero, so -2.7 splits into an integer part of -2 and a
            // fraction of 0.7.
            long numInt = (long)Math.Truncate(num);
            string intPart = numInt.ToString("###########0.");
            if (num < 0.0 && numInt==0)        //could accidentally miss the negative if we cast to an int, so add it back in
                intPart = "-" + intPart;

            nCharsLeftOfDot = intPart.Length;
            // One character is kept for the dot, and what remains of the width is the number of
            // fractional digits.
            int nCharsRightOfDot = nCharWidth - nCharsLeftOfDot - 1;
            if (nCharsRightOfDot < 1)     // no room for even one decimal, so return what we have
                return intPart + ".";

            // The fraction is made positive, so the sign appears only once, in intPart.
            double decPart = Math.Abs(num - Math.Truncate(num));
            string decimalFormat = ".#";
            // Builds one '#' per fractional digit, so 3 digits give ".###" and trailing zeros of
            // the fraction are not printed.
            for (int t = 1; t < nCharsRightOfDot; t++)     // if nCharsRightOfDot==2, then we want ".##", so start at one
                decimalFormat += "#";
            string decString = decPart.ToString(decimalFormat);
            if (decString == "1")     // the fraction rounds up to one, so carry it into the integer part
                return Num2StringFixedWidth(numInt + Math.Sign(num), nCharWidth);
            return intPart + decString;
        }

        static public string EngFormat(double x, int sigDigits, string dimension, int low, int high)
        {
            if (sigDigits < 3)
            { throw new Exception("Alviria Exception: EngFormat's sigDigits must be at least 3"); }

            if (x == 0.0)
            {
                // Zero has no logarithm, so it is written out directly with sigDigits digits: 4
                // digits give "0.000", followed by the dimension.
                string str = "0.00";
                for (int t = 3; t < sigDigits; t++)
                    str += "0";
                str += dimension;
                return str;
            }

            if (Double.IsNaN(x))
                return "NaN";
            else if (Double.IsNegativeInfinity(x))
                return "-Inf";
            else if (Double.IsPositiveInfinity(x))
                return "Inf";

            bool negative = false;
            // The sign is set aside so that Log10 sees a positive value, and it is restored on the
            // mantissa before formatting.
            if (x < 0.0)
            {
                x = -x;
                negative = true;
            }

            double log10 = Math.Floor(Math.Log10(x));
            // The exponent is rounded down to a multiple of 3. For 47000, log10 is 4 and the
            // prefix is 3. For 0.00047, log10 is -4 and the prefix is -6.
            int prefix = ((int)Math.Floor(log10 / 3)) * 3;          //we need the floor, since it could go negative

            int useprefix = Math.Max(Math.Min(prefix, high), low);
            // The digits shown after the point come to adjdigits - 1. For 47000 with 3 digits, 3 -
            // 1 = 2, giving "47.0k". For 0.00047, -4 % 3 = -1 is turned into 2, so adjdigits is 1
            // and the result is "470u". A clamped prefix leaves a larger mantissa, and the last
            // term removes digits to match, down to the floor of 1.
            double adjdigits = sigDigits - ((log10 % 3 + 3) % 3) + (useprefix - prefix);   // ((log10 % 3 + 3) converts it to a positive mod
            if (adjdigits < 1.0)
                adjdigits = 1.0;
            // Rounding happens after the prefix is chosen, so 999960 with 3 digits prints as
            // "1000k".
            double mantissa = x / Math.Pow(10, useprefix);

            if (negative)
                mantissa = -mantissa;
            string mant;
            switch ((int)adjdigits)
            {
                case 1:
                    mant = String.Format("{0:F0}", mantissa);
                    break;
                case 2:
                    mant = String.Format("{0:F1}", mantissa);
                    break;
                case 3:
                    mant = String.Format("{0:F2}", mantissa);
                    break;
                case 4:
                    mant = String.Format("{0:F3}", mantissa);
                    break;
                case 5:
                    mant = String.Format("{0:F4}", mantissa);
                    break;
                case 6:
                    mant = String.Format("{0:F5}", mantissa);
                    break;
                case 7:
                    mant = String.Format("{0:F6}", mantissa);
                    break;
                case 8:
                    mant = String.Format("{0:F7}", mantissa);
                    break;
                case 9:
                    mant = String.Format("{0:F8}", mantissa);
                    break;
                case 10:
                    mant = String.Format("{0:F9}", mantissa);
                    break;
                case 11:
                    mant = String.Format("{0:F10}", mantissa);
                    break;
                default:
                    mant = String.Format("{0:F11}", mantissa);
                    break;
            }
            string prefixStr;
            // There is no letter beyond yocto and yotta. This case is reached only when low or
            // high is set outside -24..24.
            if (Math.Abs(useprefix) > 24)
                prefixStr = "?";
            else if (useprefix / 3 == 0)
                prefixStr = "";
            else
            {  // we have a prefix, so use that
                int prefix3 = useprefix / 3;
                const string prefixes = "yzafpnum kMGTPEZY";
                // The offset 8 maps -24 to 'y' and 24 to 'Y'. It is the same table
                // EngineeringToDouble uses, so a prefix written here is read back as the same
                // power.
                prefixStr = prefixes[prefix3 + 8].ToString();
            }
            return mant + prefixStr + dimension;
        }

        static public string EngFormat(double x, int sigDigits, string dimension)
        {
            // The default range allows every prefix from yocto to yotta.
            return EngFormat(x, sigDigits, dimension, -24, 24);		//default prefixes
        }

        static public string EngFormat(double x, int sigDigits)
        {
            return EngFormat(x, sigDigits, "", -24, 24);		//default prefixes
        }

        static public string EngFormat(double x)		// sigDigits defaults to 3
        {
            return EngFormat(x, 3, "", -24, 24);		//default prefixes
        }
    }
}
