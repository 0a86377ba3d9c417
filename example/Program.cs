using System;
using CaldeMex.Xlsx.Reader;
using CaldeMex.Xlsx.Reader.LowLayer.DOM;

// Reads the workbook named on the command line and prints each sheet's name and values.
foreach (Sheet sheet in XlsxReader.Read(args[0]))
{
    Console.WriteLine(sheet.Name);

    for (int row = 0; row < sheet.Values.GetLength(0); row++)
    {
        for (int col = 0; col < sheet.Values.GetLength(1); col++)
        {
            Console.Write((col > 0 ? "\t" : "") + sheet.Values[row, col]);
        }

        Console.WriteLine();
    }
}
