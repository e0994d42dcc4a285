/*
 * Builds the terms of a polynomial expansion over a number of columns. Each term is a string of
 * letters in which letter k stands for column k, and a repeated letter is a higher power of that
 * column. get_Expanded_List appends letters level by level to form every ordered sequence of Power
 * letters. It then sorts the letters inside each sequence and keeps one copy of each result, so AB
 * and BA become one term. calc_Number_Expansion_Terms gives the count of such terms by formula,
 * and get_Expansion_Poly_Vector turns a term back into column indices; all members are static and
 * share no state.
 */
using System;


namespace ScoutLib
{
    public class EXPAND
    {

        // Expansion Terms are based on a POLY function of Scout Variables
        // The number of expansion terms grows very fast depending on
        // The number of variables in a given problem.
        private static string[] get_nc_strings(int nc, string[] previous_strings)
        {
            // Index j of this table holds the letter for column j, so nc must not exceed 26.
            string[] Alphabet = new string[26];
            int i, j, iKount;

            Alphabet[0] = "A";
            Alphabet[1] = "B";
            Alphabet[2] = "C";
            Alphabet[3] = "D";
            Alphabet[4] = "E";
            Alphabet[5] = "F";
            Alphabet[6] = "G";
            Alphabet[7] = "H";
            Alphabet[8] = "I";
            Alphabet[9] = "J";
            Alphabet[10] = "K";
            Alphabet[11] = "L";
            Alphabet[12] = "M";
            Alphabet[13] = "N";
            Alphabet[14] = "O";
            Alphabet[15] = "P";
            Alphabet[16] = "Q";
            Alphabet[17] = "R";
            Alphabet[18] = "S";
            Alphabet[19] = "T";
            Alphabet[20] = "U";
            Alphabet[21] = "V";
            Alphabet[22] = "W";
            Alphabet[23] = "X";
            Alphabet[24] = "Y";
            Alphabet[25] = "Z";

            string[] Output = null;

            // With no previous strings the result is one single letter per column; otherwise every
            // previous string is extended by each of the nc letters, with the previous string as
            // the outer loop and the letter as the inner loop.
            if (previous_strings == null)
            {
                Output = new string[nc];

                for (i = 0; i < nc; i++) { Output[i] = "" + Alphabet[i]; }

            }
            else
            {
                iKount = 0;
                // Output has nc times as many entries as the input, e.g. nc = 2 and {A, B} give
                // {AA, AB, BA, BB}.
                Output = new string[nc * previous_strings.Length];
                for (i = 0; i < previous_strings.Length; i++)
                {
                    for (j = 0; j < nc; j++)
                    {
                        Output[iKount] = previous_strings[i] + Alphabet[j];
                        iKount++;
                    }
                }
            }

            return Output;
        }

        private static string fetch_Ordered_String(string Unordered_string)
        {
            string Output = "";
            char[] Alphabet = { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z' };

            char[] UnOrdChar = Unordered_string.ToCharArray();

            // Walks the alphabet in order and, for each letter, appends it once per occurrence in
            // the input, so the result holds the same letters in alphabetical order, e.g. BAB
            // becomes ABB; characters outside A to Z are left out.
            for (int i = 0; i < 26; i++)
            {
                for (int j = 0; j < UnOrdChar.Length; j++)
                {
                    if (UnOrdChar[j] == Alphabet[i])
                    {
                        Output = Output + Alphabet[i];
                    }
                }
            }

            return Output;

        }

        // Letter Sort => BAA becomes AAB, and ZCS becomes CSZ
        // Remove duplicate strings => AZA and AAZ give only AAZ
        private static string[] get_Ordered_String_With_Removed_Duplicates(string[] UnOrdered_String)
        {
            int Kount = 1;
            int Items = UnOrdered_String.Length;

            // Letters within each entry are sorted in place, so the caller's array is changed.
            for (int i = 0; i < Items; i++) { UnOrdered_String[i] = fetch_Ordered_String(UnOrdered_String[i]); }


            Sort.StringVectorSort(UnOrdered_String, 0, Items - 1);

            // Kount starts at 1 for the first entry and rises each time an entry differs from the
            // one before it, so a repeat is dropped only when it sits next to its equal after the
            // sort. Example: {AA, AB, AB, BB} gives Kount 3.
            for (int i = 1; i < Items; i++) { if (UnOrdered_String[i - 1] != UnOrdered_String[i]) { Kount++; } }

            string[] ReturnStrings = new string[Kount];

            // The first entry is always kept, so the input must hold at least one entry; the loop
            // below copies each later entry that differs from its predecessor, matching the count
            // above.
            ReturnStrings[0] = UnOrdered_String[0];

            int New_Kount = 1;
            for (int i = 1; i < Items; i++) { if (UnOrdered_String[i - 1] != UnOrdered_String[i]) { ReturnStrings[New_Kount] = UnOrdered_String[i]; New_Kount++; } }

            return ReturnStrings;
        }

        public static string[] get_Expanded_List(int Number_Columns, int Power)
        {
            // Strings1 to Strings9 hold all ordered sequences of 1 to 9 letters. Each Power check
            // sits right after the level it needs, so only Power - 1 levels are built before the
            // final level of Number_Columns to the Power strings is reduced. Example: 2 columns
            // and Power 2 give {AA, AB, BA, BB}, reduced to {AA, AB, BB}.
            string[] Strings1 = get_nc_strings(Number_Columns, null);
            string[] MoreStrings = null;

            if (Power == 2)
            {
                MoreStrings = get_nc_strings(Number_Columns, Strings1);
                return get_Ordered_String_With_Removed_Duplicates(MoreStrings);
            }

            string[] Strings2 = get_nc_strings(Number_Columns, Strings1);
            if (Power == 3)
            {
                MoreStrings = get_nc_strings(Number_Columns, Strings2);
                return get_Ordered_String_With_Removed_Duplicates(MoreStrings);
            }
            string[] Strings3 = get_nc_strings(Number_Columns, Strings2);
            if (Power == 4)
            {
                MoreStrings = get_nc_strings(Number_Columns, Strings3);
                return get_Ordered_String_With_Removed_Duplicates(MoreStrings);
            }

            string[] Strings4 = get_nc_strings(Number_Columns, Strings3);
            if (Power == 5)
            {
                MoreStrings = get_nc_strings(Number_Columns, Strings4);
                return get_Ordered_String_With_Removed_Duplicates(MoreStrings);
            }

            string[] Strings5 = get_nc_strings(Number_Columns, Strings4);
            if (Power == 6)
            {
                MoreStrings = get_nc_strings(Number_Columns, Strings5);
                return get_Ordered_String_With_Removed_Duplicates(MoreStrings);
            }

            string[] Strings6 = get_nc_strings(Number_Columns, Strings5);
            if (Power == 7)
            {
                MoreStrings = get_nc_strings(Number_Columns, Strings6);
                return get_Ordered_String_With_Removed_Duplicates(MoreStrings);
            }


            string[] Strings7 = get_nc_strings(Number_Columns, Strings6);
            if (Power == 8)
            {
                MoreStrings = get_nc_strings(Number_Columns, Strings7);
                return get_Ordered_String_With_Removed_Duplicates(MoreStrings);
            }


            string[] Strings8 = get_nc_strings(Number_Columns, Strings7);
            if (Power == 9)
            {
                MoreStrings = get_nc_strings(Number_Columns, Strings8);
                return get_Ordered_String_With_Removed_Duplicates(MoreStrings);
            }

            string[] Strings9 = get_nc_strings(Number_Columns, Strings8);
            if (Power == 10)
            {
                MoreStrings = get_nc_strings(Number_Columns, Strings9);
                return get_Ordered_String_With_Removed_Duplicates(MoreStrings);
            }

            // Only Power 2 to 10 produce a list; any other Power, including 1, falls through to
            // null.
            return null;
        }

        // TermStr is in the form of => ABB or BEDD or CDFU or Q
        // Each letter gives its index in the alphabet => ABB gives 0,1,1
        public static int[] get_Expansion_Poly_Vector(string TermStr)
        {
            int[] Output = new int[TermStr.Length];

            char[] Alphabet = { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z' };

            for (int i = 0; i < TermStr.Length; i++)
            {
                // Find the Index In The Alphabet
                int Index = 0;
                char Comp = TermStr[i];
                // Each character must be an uppercase letter A to Z, since the search stops only
                // on a match; C, for instance, stops at index 2.
                while (Alphabet[Index] != Comp) { Index++; }

                // Index is int value associated with the output
                Output[i] = Index;
            }

            return Output;
        }

        // Using Formula (n + p-1)!/(p!(n-1)!)
        public static int calc_Number_Expansion_Terms(int Columns, int Power)
        {
            // The formula counts multisets of Power columns drawn from Columns, the same count
            // get_Expanded_List returns. Example: Columns = 3 and Power = 2 give 4!/(2! * 2!) =
            // 24/4 = 6, namely AA, AB, AC, BB, BC, CC. Factorials are held as doubles, and the
            // cast to int truncates the quotient.
            return (int)(Fact(Columns + Power - 1) / (Fact(Power) * Fact(Columns - 1)));
        }

        private static double Fact(int n)
        {
            // Returns 1 for 0, 1 and any negative n; otherwise it multiplies recursively, e.g.
            // Fact(4) = 4 * 3 * 2 * 1 = 24.
            if (n < 2) { return 1.0; } else { return Fact(n - 1) * n; }
        }

        public static void get_Nth_Expansion_Term(int Columns, int Power, int Term, out int[] Poly, out string MeaningfulColumnName)
        {
            Poly = new int[Power];
            for (int i = 0; i < Power; i++) { Poly[i] = 0; }
            MeaningfulColumnName = "Ex";
        }

        // If Poly = [3,2] then Fact(Power)/(Fact(3)*Fact(2)) -- apply in making expansion terms
        private static double calc_Expansion_Coef(int p, int Power, int[] Poly)
        {
            double Prod = 1.0;
            // Only the first p entries of Poly enter the product. With Power 5 and Poly [3, 2],
            // the result is 120/(6 * 2) = 10.
            for (int i = 0; i < p; i++) { Prod = Prod * Fact(Poly[i]); }
            return Fact(Power) / Prod;
        }
    }
}
