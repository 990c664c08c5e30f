/*
 * Shifts codes into a fixed range and keeps a small unsigned counter, reading every offset, bound
 * and step from ResourceTables by index. The nested Counter is cleared by Reset, set by the stage
 * methods, stepped down by Decrement and tested by IsBelowLimit.
 */
namespace App.Storage
{
    internal abstract class CounterUtil
    {
        public static uint NormalizeCode(uint code)
        {
            // In int, a code below the offset goes negative, and the uint cast on the next line
            // wraps it, so -1 becomes 4294967295 before the range check.
            var adjusted = (int) code - ResourceTables.GetIntAt(4);

            code = (uint)adjusted;

            if (code < (uint)ResourceTables.GetIntAt(5))
            {
                return code;
            }
            // Any result outside the range collapses to the single index-14 value.
            return (uint)ResourceTables.GetIntAt(14);
        }

        /// <summary>
        /// A struct, so its methods change only the variable they are called on, never a copy taken
        /// from it.
        /// </summary>
        public struct Counter
        {
            public uint Value;

            public void Reset()
            {
                Value = 0; 
            }

            public void Decrement()
            {
                uint current = Value;
                int threshold = ResourceTables.GetIntAt(5);

                // At or above the index-5 threshold the value steps down by one of two table
                // amounts, chosen by the index-52 bound; below the threshold it drops straight to
                // zero.
                if (current >= (uint)threshold)
                {
                    if (Value < (uint)ResourceTables.GetIntAt(52))
                    {
                        Value -= (uint)ResourceTables.GetIntAt(14);
                        return;
                    }
                    Value -= (uint)ResourceTables.GetIntAt(42);
                    return;
                }
                Value = 0;
            }

            public void SetFirstStage()
            {
                // Each stage setter picks between two table values using the same index-79 limit
                // that IsBelowLimit tests.
                Value = (uint)(Value < (uint)ResourceTables.GetIntAt(79) ? ResourceTables.GetIntAt(79) : ResourceTables.GetIntAt(52));
            }

            public void SetSecondStage()
            {
                Value = (uint)(Value < (uint)ResourceTables.GetIntAt(79) ? ResourceTables.GetIntAt(6) : ResourceTables.GetIntAt(140));
            }

            public void SetThirdStage()
            {
                Value = (uint)(Value < (uint)ResourceTables.GetIntAt(79) ? ResourceTables.GetIntAt(59) : ResourceTables.GetIntAt(140));
            }

            public bool IsBelowLimit()
            {
                return Value < (uint)ResourceTables.GetIntAt(79);
            }
        }
    }
}
