using System;

namespace VariableResistorDesign
{
    class Program
    {
        // for each value on the command line (eg 4.7k 500u 2.2M), print what each AlviriaFormat call makes of it
        static public void Main(string[] args)
        {
            foreach (string arg in args)
            {
                // A value with no number in it reads as the default 0.0, so every argument still
                // gets a line of output.
                double value = AlviriaFormat.EngineeringToDouble(arg, 0.0);
                Console.WriteLine("{0} -> {1}  EngFormat: {2}  Num2StringNiceDouble: {3}  Num2StringFixedWidth: {4}",
                                  arg, value, AlviriaFormat.EngFormat(value),
                                  AlviriaFormat.Num2StringNiceDouble(value, 3, 1e6, 1e-3),
                                  AlviriaFormat.Num2StringFixedWidth(value, 8));
            }
        }
    }
}
